/*
 * Shows the limits of one control supply module. OnShowViewModel climbs from the device to its
 * group and then to the group's parent to find the DC link. It builds a CsmDataControllerStrategy
 * for that link and the device id and hands it to a CsmLimitsController with the get-CSM-data
 * service and logging. It then wraps the controller and the matching module in a
 * CsmLimitsViewModel, initialized before return.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.ControlSupplyModule;
using Desktop.DCLink.UI.Frontend.ViewModels.ControlSupplyModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices.SS_GetCsmData;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.Csm
{
    public sealed class CsmLimitsModule : DeviceModuleBase
    {
        #region Methods

        public override string GetTitle(CultureInfo culture)
        {
            return Resolver!.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("Sizer_ID_CsmLimitsModule", true);
        }

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            // Rejects a null device before the group chain is walked.
            ArgumentNullException.ThrowIfNull(device);

            // The device's group must have a parent. The ! does not guard against null, so a
            // parentless group causes a NullReferenceException.
            var dcLink = Resolver!.Resolve<IProject>().GetDCLinkById(device.GetGroup().GetParent()!.Id);
            var csmGroup = dcLink.GetControlSupplyModuleGroup();

            // The strategy is keyed by the DC link plus device.Id, and it gets its input through
            // the resolved data provider input factory.
            var strategy = new CsmDataControllerStrategy
                (dcLink,
                 device.Id,
                 Resolver.Resolve<IChangeObserver>(),
                 Resolver.Resolve<ICsmDataProviderInputFactory>());

            // This controller receives the ISizerLogging service itself rather than a named logger
            // obtained with GetLogger.
            var controller = new CsmLimitsController
                (strategy,
                 Resolver.Resolve<ISS_GetCsmData>(),
                 Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>());

            // device.Id picks the module from the group again, so the view model and the strategy
            // refer to the same control supply module.
            var viewModel = new CsmLimitsViewModel
                (csmGroup.GetControlSupplyModuleById(device.Id),
                 Resolver.Resolve<ISizerNavigator>(),
                 controller,
                 Resolver.Resolve<ISizerGlobalization>());

            viewModel.Initialize();
            return viewModel;
        }

        #endregion Methods
    }
}
