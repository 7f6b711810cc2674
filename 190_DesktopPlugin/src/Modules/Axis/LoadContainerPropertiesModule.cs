/*
 * Shows the properties page of a load container group. The group's axis is found through its
 * parent group, so the container is expected to sit directly under the axis group. The page is
 * always visible, hides the device list and wraps the axis and navigator in an initialized view
 * model.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.Axis.UI.Frontend.ViewModels;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.Axis;

public class LoadContainerPropertiesModule : CustomGroupPropertiesModule
{
    public IInstanceProvider Resolver { get; set; } = null!;

    /// <summary>
    /// False keeps the devices of the container group off this page.
    /// </summary>
    public override bool ShowDevices => false;
    
    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_LoadContainerProperties", true);
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
        
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        // The container group itself is not the axis; its parent is the group whose id the project
        // maps to an axis.
        var parent = group.GetParent();
        var project = Resolver.Resolve<IProject>();
        // The `!` only silences the compiler: a group without a parent throws
        // NullReferenceException when parent.Id is read.
        var vm = new LoadContainerPropertiesViewModel(
            project.GetAxis(parent!.Id),
            Resolver.Resolve<ISizerNavigator>());
        vm.Initialize();
        return vm;
    }
}
