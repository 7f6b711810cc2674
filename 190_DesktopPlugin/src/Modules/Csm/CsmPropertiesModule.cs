/*
 * Builds the properties view model of a single control supply module. The parent of the device's
 * group identifies the DC link. That link's control supply module group yields the module with the
 * device's id, which is wrapped in a CsmPropertiesViewModel with the change observer, the
 * navigator and the ControlSupplyModuleProperties module. The view model is initialized and
 * returned, and hiding is delegated to SizerModuleHelper.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.DCLink.UI.Frontend.ViewModels.ControlSupplyModule;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.DomainModel.Commons;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;

namespace Desktop.Plugin.Modules.Csm
{
    public sealed class CsmPropertiesModule : DevicePropertiesModuleBase
    {
        #region Methods

        public override string GetTitle(CultureInfo culture)
        {
            // Resolver is inherited and must be set, or this throws NullReferenceException.
            return Resolver!.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("Sizer_ID_SpecialCsmProperties", true);
        }

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            // Rejects a null device before its group is read.
            ArgumentNullException.ThrowIfNull(device);

            var project = Resolver!.Resolve<IProject>();
            // The group's parent must exist and be a DC link known to the project; the device id
            // then selects the module within that link's control supply module group.
            var csm = project.GetDCLinkById(device.GetGroup().GetParent()!.Id).
                GetControlSupplyModuleGroup().GetControlSupplyModuleById(device.Id);

            var viewModel = new CsmPropertiesViewModel
                (csm,
                 Resolver.Resolve<IChangeObserver>(),
                 Resolver.Resolve<ISizerNavigator>(),
                 SizerModule.ControlSupplyModuleProperties);

            // Initialize runs before return so the panel receives a ready view model.
            viewModel.Initialize();
            return viewModel;
        }
        #endregion Methods
    }
}
