/*
 * Builds the view model for the DC link configuration page. The DC link is looked up in the
 * project by its id and passed to the base class together with the navigator and the page's
 * module. Two child view models are created, one for power actions and one for power suitability.
 * Each gets its own controller, and both controllers are built from the same change observer,
 * project and device id. Initialize and Deinitialize only forward to the two children, and
 * teardown runs in the reverse order of setup.
 */
using Desktop.DCLink.UI.Backend.DCLinkPower;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
namespace Desktop.DCLink.UI.Frontend.ViewModels
{
    using Microsoft.Practices.Prism.Mvvm;
    using Shared.Project.Infrastructure.Adapter.Interfaces;
    using Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower;
    using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

    public sealed class DCLinkConfigurationViewModel : NavigatableViewModelBase
    {
        private PowerViewModel _powerViewModel;
        private PowerSuitabilityViewModel _powerSuitabilityViewModel;

        /// <summary>
        /// Set once in the constructor to the DC link id; the children's controllers receive this
        /// value at construction, so assigning a new id later does not rebind them.
        /// </summary>
        public string DeviceId { get; set; }

        public PowerViewModel PowerViewModel
        {
            get { return _powerViewModel; }
            // Setting this through SetProperty lets bound views see when the child view model is
            // replaced.
            set { this.SetProperty(ref _powerViewModel, value); }
        }

        public PowerSuitabilityViewModel PowerSuitabilityViewModel
        {
            get { return _powerSuitabilityViewModel; }
            set { this.SetProperty(ref _powerSuitabilityViewModel, value); }
        }

        public DCLinkConfigurationViewModel(
            IChangeObserver changeObserver,
            IProject project, string dcLinkId,
            ISizerDesktopGlobalization sizerGlobalization,
            ISizerNavigator  sizerNavigator,
            IPowerGroupingController powerGroupingController, 
            IAdditionalPowerController additionalPowerController,
            IPowerGroupServiceController powerGroupServiceController) :
            base(project.GetDCLinkById(dcLinkId), sizerNavigator, SizerModule.DcLinkConfiguration)
        {
            this.DeviceId = dcLinkId;
            // The backing fields are written directly, so no property change notification is
            // raised while the object is being built.
            this._powerSuitabilityViewModel = new PowerSuitabilityViewModel(
                sizerGlobalization,
                new PowerSuitabilityController(changeObserver, project, this.DeviceId));
            this._powerViewModel = new PowerViewModel(
                this.DeviceId,
                new PowerActionsController(changeObserver, project, this.DeviceId),
                powerGroupingController,
                additionalPowerController,
                powerGroupServiceController, 
                sizerGlobalization);
        }

        /// <summary>
        /// Power is set up before suitability.
        /// </summary>
        public override void Initialize()
        {
            _powerViewModel.Initialize();
            _powerSuitabilityViewModel.Initialize();
        }

        /// <summary>
        /// Teardown runs in reverse order: suitability first, then power.
        /// </summary>
        public override void Deinitialize()
        {
            this._powerSuitabilityViewModel.Deinitialize();
            this._powerViewModel.Deinitialize();
        }
    }
}
