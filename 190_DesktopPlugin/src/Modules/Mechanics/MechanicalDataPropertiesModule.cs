/*
 * Builds the mechanical-data properties panel view model for a device. It goes from the device to
 * its group and uses the group id to fetch the axis. If either the group or the axis is missing,
 * null is returned.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels;
using Cyravex.Plugin;
using System.ComponentModel;

namespace Desktop.Plugin.Modules.Mechanics;
internal class MechanicalDataPropertiesModule : DevicePropertiesModuleBase
{
    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        var project = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>();
        var group = device.GetGroup();

        if (group == null) return null;

        var axis = project.GetAxis(group.Id);

        if (axis == null) return null;

        return new MechanicalDataPropertiesViewModel(axis, Resolver.Resolve<Desktop.Common.UI.Frontend.ISizerNavigator>());
    }
}
