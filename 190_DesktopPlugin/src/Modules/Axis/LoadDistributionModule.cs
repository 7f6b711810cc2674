/*
 * Shows the load distribution tab for an axis group. On show, it finds the axis by group id and
 * builds a LoadDistributionViewModel with navigation, globalization, the change observer, feature
 * toggles, the navigation service and the module name resolver. The view model is initialized
 * before it is returned. Graph changes are ignored, and hiding defers to the shared helper.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.Axis.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Plugin.Modules.Axis;

public class LoadDistributionModule : PluginGroupModule
{
    public IInstanceProvider Resolver { get; set; } = null!;

    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Axis_LoadDristribution_TabTitle", true);
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        // The tab is reported visible for every group, including null, so the null guard in OnShow
        // is what handles a missing group.
        return true;
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    public override INotifyPropertyChanged? OnShow(IReadOnlyExtensibleGroup group)
    {
        // A null group returns null before any service is resolved.
        if (group == null) return null;

        var project = Resolver.Resolve<IProject>();
        // The axis is passed on as GetAxis returns it, without a null check.
        var axis = project.GetAxis(group.Id);
            
        var vm = new LoadDistributionViewModel(axis,
            Resolver.Resolve<ISizerNavigator>(),
            Resolver.Resolve<ISizerDesktopGlobalization>(), 
            Resolver.Resolve<IChangeObserver>(),
            Resolver.Resolve<IFeatureToggleState>(),
            Resolver.Resolve<ISizerNavigationService>(),
            Resolver.Resolve<ISizerModuleNameResolver>());
        // Initialize runs once, after construction and before the host receives the view model.
        vm.Initialize();

        return vm;
    }
        
}
