/*
 * Provides the DRIVE-CLiQ topology tab at graph level. On show, it reads the device currently
 * selected in the project's DQ editor and passes that id to the selection manager. It then builds
 * a DriveCliqViewModel from resolved controllers, query services, navigation, globalization and a
 * logger, and initializes it before returning it. The tab is always visible, ignores graph changes
 * and uses the shared hide helper.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.DQ.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.ControllerContext.Factories;
using Desktop.DQ.UI.Backend.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.Axis;

public class DriveCliqTopologyModule : PluginSubModule
{
    public IInstanceProvider Resolver { get; set; } = null!;
    
    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_DriveCliq_Topology_Tab_Title", true);
    }
    /// <summary>
    /// Graph changes are not forwarded to the view model from this hook.
    /// </summary>
    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {   
        
    }

    public override string Category => DeviceModuleTypes.DimensioningType;

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }
    
    public override bool IsVisible(IReadOnlyGraph graph)
    {
        // Always visible, whatever the graph holds.
        return true;
    }
    
    public override INotifyPropertyChanged? OnShow(IReadOnlyGraph graph)
    {
        // The device id comes from the project's DQ editor selection, not from the graph argument,
        // which this method does not read.
        var deviceId = Resolver.Resolve<IProject>().GetSelectedDeviceIdOnDqEditor();
        // The adapter is selected before the view model is constructed and initialized, so that
        // order is kept when changing this method.
        Resolver.Resolve<IDriveCliqSelectionManager>()
            .SelectDQAdapter(deviceId);
        // The first two arguments are fixed: the module id SizerModule.DriveCliqAtDriveViews, and
        // null for the second parameter.
        var vm = new DriveCliqViewModel(
            SizerModule.DriveCliqAtDriveViews,
            null,
            Resolver.Resolve<IDriveCliqController>(),
            Resolver.Resolve<ITopologyController>(),
            Resolver.Resolve<ISuitabilityDetailsController>(),
            Resolver.Resolve<IDBAdapterForDriveCliq>(),
            Resolver.Resolve<ISizerPluginPopUpService>(),
            Resolver.Resolve<ISS_GetDriveCliqCableByConfig>(),
            Resolver.Resolve<ISS_GetDriveCliqCableOptions>(),
            Resolver.Resolve<ISS_GetDriveCliqAccessory>(),
            Resolver.Resolve<ISS_GetDriveCliqAccessoryOptions>(),
            Resolver.Resolve<ISS_GetImageId>(),
            Resolver.Resolve<ISizerNavigator>(),
            Resolver.Resolve<ISizerDesktopGlobalization>(),
            Resolver.Resolve<IHubsController>(),
            Resolver.Resolve<IAdditionalArticlesController>(),
            Resolver.Resolve<IGetDQCableByConfigControllerStrategyFactory>(),
            Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"));
        vm.Initialize();
        return vm;
    }
}
