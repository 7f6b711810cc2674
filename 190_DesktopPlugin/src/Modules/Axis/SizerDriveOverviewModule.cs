/*
 * Provides the drive overview tab at graph level. On show, it builds a DriveOverviewController
 * from the module name resolver, mechanical-systems loader, project, change observer, popup and
 * navigation services, globalization and image-id service. That controller is handed to a
 * DriveOverviewViewModel, which also receives the project, navigation, statistics, navigator,
 * observer and project exporter factory. The view model is initialized and returned. The module
 * keeps no state of its own, ignores graph changes and uses the shared hide helper.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.DriveOverview.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.DriveOverview.UI.Backend;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.Axis;

public class SizerDriveOverviewModule : PluginSubModule
{
    /// <summary>
    /// Must be set before GetTitle or OnShow; it starts as null and every Resolve call would throw
    /// until it is assigned.
    /// </summary>
    public IInstanceProvider Resolver { get; set; } = null!;

    /// <summary>
    /// The same property value is passed to both the controller and the view model, so they share
    /// one popup service.
    /// </summary>
    public ISizerPluginPopUpService PluginPopupService { get; set; } = null!;
    
    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_DriveOverview", true);
    }

    public override string Category => DeviceModuleTypes.DimensioningType;

    /// <summary>
    /// The setter is internal, so only code in this assembly can assign it.
    /// </summary>
    public ISizerGlobalization Globalization { get; internal set; }

    public override bool IsVisible(IReadOnlyGraph graph)
    {
        // Always visible; the graph argument is not inspected.
        return true;
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
        
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
        
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyGraph graph)
    {
        
        // A new controller is created on every show, so no controller state carries over between
        // two showings of the tab.
        var driveOverviewController = new DriveOverviewController(Resolver.Resolve<ISizerModuleNameResolver>(),
            Resolver.Resolve<IMechanicalSystemsLoader>(),
            Resolver.Resolve<IProject>(),
            Resolver.Resolve<IChangeObserver>(),
            PluginPopupService,
            Resolver.Resolve<ISizerNavigationService>(),
            Resolver.Resolve<ISizerDesktopGlobalization>(),
            Resolver.Resolve<ISS_GetImageId>());
        // The controller built above is passed in as the view model's data source, next to
        // services resolved again from the same resolver.
        var vm = new DriveOverviewViewModel(Resolver.Resolve<IProject>(), Resolver.Resolve<ISizerNavigationService>(), PluginPopupService, Resolver.Resolve<ISizerModuleNameResolver>(), Resolver.Resolve<ISizerDesktopGlobalization>(), Resolver.Resolve<IStatisticService>(), Resolver.Resolve<ISizerNavigator>(), Resolver.Resolve<IChangeObserver>(),driveOverviewController, Resolver.Resolve<IProjectExporterFactory>());
        vm.Initialize();
        return vm;
    }
}
