/*
 * Builds the DriveCliq topology tab for a control unit device. OnShowViewModel first has the
 * selection manager select the adapter for the device id. It then resolves the DriveCliq
 * controllers, cable and accessory services, database adapter, image service, popup, globalization
 * and navigation services, and a logger. These go, together with the selected adapter and
 * SizerModule.ControlUnitDriveCliq, to a DriveCliqViewModel that is initialized before it is
 * returned.
 */
using System.Globalization;
using System.ComponentModel;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;
using Desktop.DQ.UI.Frontend.ViewModels;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Backend;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.DQ.UI.Backend.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Desktop.DQ.UI.Backend.ControllerContext.Factories;

namespace Desktop.Plugin.Modules.ControlUnit
{
    public class DriveCliqAtCuModule : DeviceModuleBase
    {
        public override string GetTitle(CultureInfo culture)
        {
            // The globalization interface is written with its full namespace because no using
            // directive in this file imports it.
            return Resolver.Resolve<Desktop.Common.Infrastructure.Globalization.ISizerDesktopGlobalization>().GetTranslatedText("ID_DriveCliq_Topology_Tab_Title");
        }

        public override string Category => DeviceModuleTypes.ConfigurationType;

        protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
        {
            SizerModuleHelper.HandleOnHide(viewModel);
        }

        protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
        {
            var selectionManager = Resolver.Resolve<IDriveCliqSelectionManager>();
            // Selection must happen before the view model is built, because the view model
            // receives selectionManager.SelectedDQAdapter as read after this call. A null device
            // passes a null id.
            selectionManager.SelectDQAdapter(device?.Id);
            var dqController = Resolver.Resolve<IDriveCliqController>();
            var topologyController = Resolver.Resolve<ITopologyController>();
            var suitabilityDetailsController = Resolver.Resolve<ISuitabilityDetailsController>();
            var dbAdapter = Resolver.Resolve<IDBAdapterForDriveCliq>();

            var dialogService = Resolver.Resolve<ISizerPluginPopUpService>();
            var modelAttributesIn = Resolver.Resolve<Desktop.Common.Infrastructure.Globalization.ISizerDesktopGlobalization>();
            var navigator = Resolver.Resolve<ISizerNavigator>();

            var cableController = Resolver.Resolve<ISS_GetDriveCliqCableByConfig>();
            var cableOptionsController = Resolver.Resolve<ISS_GetDriveCliqCableOptions>();
            var accessoryController = Resolver.Resolve<ISS_GetDriveCliqAccessory>();
            var accessoryOptionsController = Resolver.Resolve<ISS_GetDriveCliqAccessoryOptions>();
            // The image service is also named by its full namespace, since that namespace is not
            // imported.
            var imageController = Resolver.Resolve<Shared.Common.ApplicationServices.General.SS_GetImageId.ISS_GetImageId>();
            var hubsController = Resolver.Resolve<IHubsController>();
            var additionalArticlesController = Resolver.Resolve<IAdditionalArticlesController>();
            // The null-conditional call leaves logger null when no ISizerLogging is resolved, and
            // the view model then receives null.
            var logger = Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller");

            // Arguments are positional: modelAttributesIn, the globalization service, goes right
            // after navigator, and the cable strategy factory is resolved inline as the
            // next-to-last argument.
            var viewModel = new DriveCliqViewModel(SizerModule.ControlUnitDriveCliq, selectionManager.SelectedDQAdapter, dqController, topologyController, suitabilityDetailsController, dbAdapter, dialogService, cableController, cableOptionsController, accessoryController, accessoryOptionsController, imageController, navigator, modelAttributesIn, hubsController, additionalArticlesController, Resolver.Resolve<IGetDQCableByConfigControllerStrategyFactory>(), logger);

            viewModel.Initialize();

            return viewModel;
        }
    }
}
