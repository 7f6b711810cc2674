/*
 * Builds the mechanics configuration page from the axis's mechanical system, read through its load
 * adapter. The one mechanical system instance is handed to both the mechanical model and the
 * transmission child view models. The model child also gets a ConfigurationController whose
 * strategy recalculates the system through the load adapter. The extended-checks child gets the
 * axis itself and the discretized-load service. Initialize and Deinitialize forward to all three
 * children, so all three must exist before either is called. Initialize also sets the header from
 * the stored system definition and hides sections for an undefined model type.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Desktop.Load.UI.Frontend.MechanicalSystems.ExtendedChecks.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Load.ApplicationServices.Common;
using Shared.Load.ApplicationServices.MechanicalSystems;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_ValidateRadialForce;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using System.Windows;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    public class MechanicalDataConfigurationViewModel : NavigatableViewModelBase
    {
        /// <summary>
        /// Read once in the constructor with TryGetMechanicalSystemDefinition; Initialize takes the
        /// header text id and the model type from it.
        /// </summary>
        private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;
        private MechanicalModelViewModel _mechanicalModelViewModel;
        private TransmissionViewModel _gearRatioViewModel;
        private string _headerText;

        private ExtendedChecksViewModel _extendedChecksViewModel;
        public ExtendedChecksViewModel ExtendedChecksViewModel
        {
            get { return _extendedChecksViewModel; }
            set
            {
                SetProperty(ref _extendedChecksViewModel, value);
            }
        }

        public MechanicalModelViewModel MechanicalModelViewModel
        {
            get => _mechanicalModelViewModel;
            set => SetProperty(ref _mechanicalModelViewModel, value);
        }

        public TransmissionViewModel GearRatioViewModel
        {
            get => _gearRatioViewModel;
            set => SetProperty(ref _gearRatioViewModel, value);
        }

        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value);
        }

        /// <summary>
        /// Visibility.Visible is the enum's zero value, so this and the two visibility fields below
        /// start out Visible; nothing in this class changes this one.
        /// </summary>
        private Visibility _imageVisibility;
        public Visibility ImageVisibility
        {
            get { return _imageVisibility; }
            set { SetProperty(ref _imageVisibility, value); }
        }

        private Visibility _transmissionTableVisibility;
        public Visibility TransmissionTableVisibility
        {
            get { return _transmissionTableVisibility; }
            set { SetProperty(ref _transmissionTableVisibility, value); }
        }

        private Visibility _extendedChecksVisibility;
        public Visibility ExtendedChecksVisibility
        {
            get { return _extendedChecksVisibility; }
            set { SetProperty(ref _extendedChecksVisibility, value); }
        }

        public MechanicalDataConfigurationViewModel(
            IAxis axis,
            ISizerGlobalization globalization,
            Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService popupService,
            ISS_ValidateRadialForce validateRadialForce,
            ISizerNavigator sizerNavigator,
            ISS_CalculateObjectData calculateObjectData,
            ISS_CalculateGeneralInertia calculateGeneralInertia,
            Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver changeObserver,
            Siemens.Sizer.Logging.Interfaces.ISizerLogger logger,
            ILoadDiscretizerFactory loadDiscretizerFactory,
            IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
            IServiceBase<Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad.CalculateDiscretizedLoadInput, Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad.CalculateDiscretizedLoadResult> calculateDiscretizedLoad,
            IServiceBase<Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem.CalculateMechanicalSystemInput, Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem.CalculateMechanicalSystemResult> calculateMechanicalSystem
        )
            : base(axis, sizerNavigator, SizerModule.MechanicsConfigure)
        {
            // The same mechanicalSystem object goes to the controller, the model view model and
            // the transmission view model, so edits made through any of them act on one shared
            // instance.
            var mechanicalSystem = axis.GetLoadAdapter().GetLoadGroup().GetMechanicalSystem();
            mechanicalSystem.TryGetMechanicalSystemDefinition(out _mechanicalSystemDefinition);

            // The controller combines a calculate strategy, built on the axis load adapter, the
            // calculator factory and the change observer, with the calculate service and logger;
            // only MechanicalModelViewModel receives it.
            var configurationController = new ConfigurationController(
                new CalculateMechanicalSystemControllerStrategy(axis.GetLoadAdapter(), mechanicalSystemCalculatorFactory, changeObserver),
                calculateMechanicalSystem,
                mechanicalSystem,
                changeObserver,
                logger);

            MechanicalModelViewModel = new MechanicalModelViewModel(
                configurationController,
                mechanicalSystem,
                globalization,
                popupService,
                calculateObjectData,
                calculateGeneralInertia);

            // The transmission returned through the out parameter is passed on together with the
            // system it came from.
            mechanicalSystem.TryGetTransmission(out Transmission transmission);
            GearRatioViewModel = new TransmissionViewModel(
                mechanicalSystem,
                transmission,
                globalization,
                changeObserver);

            // Unlike the other children, this one takes the whole axis, plus the discretizer
            // factory and the discretized-load service that the radial-force checks use.
            ExtendedChecksViewModel = new ExtendedChecksViewModel(axis, validateRadialForce, globalization, changeObserver, logger, loadDiscretizerFactory, calculateDiscretizedLoad);
        }

        /// <summary>
        /// The children are initialized first, and the header and visibility are set after them
        /// from the definition captured in the constructor.
        /// </summary>
        public override void Initialize()
        {
            MechanicalModelViewModel.Initialize();
            GearRatioViewModel.Initialize();
            ExtendedChecksViewModel.Initialize();
            HeaderText = _mechanicalSystemDefinition.HeaderTextId;

            // For ModelType.Undefined the transmission table and the extended checks are
            // collapsed. Nothing here sets them back to Visible, so they stay collapsed for the
            // life of this instance.
            if (_mechanicalSystemDefinition.ModelType == Shared.Common.DomainModel.Commons.ModelType.Undefined)
            {
                TransmissionTableVisibility = Visibility.Collapsed;
                ExtendedChecksVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Tears the children down in a different order from Initialize, starting with the extended
        /// checks.
        /// </summary>
        public override void Deinitialize()
        {
            ExtendedChecksViewModel.Deinitialize();
            MechanicalModelViewModel.Deinitialize();
            GearRatioViewModel.Deinitialize();
        }
    }
}
