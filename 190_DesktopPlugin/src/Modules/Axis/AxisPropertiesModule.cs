/*
 * Shows the special axis properties page for a group. The page is always visible and lists no
 * devices. Each show looks up the axis for the group id and wraps it, together with the navigator,
 * in an initialized AxisPropertiesViewModel.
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

public class AxisPropertiesModule : CustomGroupPropertiesModule
{
    public IInstanceProvider Resolver { get; set; } = null!;

    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_SpecialAxisProperties", true);
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    /// <summary>
    /// Returning false keeps the group's devices out of this page.
    /// </summary>
    public override bool ShowDevices { get => false; }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        
         // group is dereferenced without a check, so a null group throws NullReferenceException
         // here, and the value GetAxis returns is passed unchecked.
         var vm = new Desktop.Axis.UI.Frontend.ViewModels.AxisPropertiesViewModel(Resolver.Resolve<IProject>().GetAxis(group.Id), Resolver.Resolve<ISizerNavigator>());
         vm.Initialize();
         return vm;
        
    }
}
