/*
 * Provides the special-axis properties panel for a group rather than a device. OnShow treats the
 * group id as an axis id and builds a MainSubPropertiesViewModel from that axis. It adds resolved
 * navigation, globalization, change-observer and module-name services, then initializes the view
 * model. OnChange and OnHide forward the view model to SizerModuleHelper.
 */
using Desktop.Axis.UI.Frontend.ViewModels;
using Desktop.Common.Infrastructure.Globalization;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using System.ComponentModel;

namespace Desktop.Plugin.Modules.MainSub;
internal class MainSubPropertiesModule : CustomGroupPropertiesModule
{
    /// <summary>
    /// Resolver must be assigned before GetTitle or OnShow is called, since both dereference it.
    /// </summary>
    public IInstanceProvider Resolver { get; set; }

    public override string GetTitle(System.Globalization.CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_SpecialAxisProperties");

    }

    public override bool ShowDevices => false;

    /// <summary>
    /// The panel is offered for every group, and the group argument is not inspected.
    /// </summary>
    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
        // The change set is not passed on; only the view model reaches the helper.
        SizerModuleHelper.HandleOnChange(viewModel);
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        var project = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>();
        var axis = project.GetAxis(group.Id);

        var viewModel = new MainSubPropertiesViewModel(
          axis,
          Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>(),
          Resolver.Resolve<ISizerDesktopGlobalization>(),
          Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver>(),
          Resolver.Resolve<Desktop.Common.UI.Frontend.ISizerNavigationService>(),
          Resolver.Resolve<Desktop.Common.UI.Backend.ISizerModuleNameResolver>()
          );

        viewModel.Initialize();

        return viewModel;
    }
}
