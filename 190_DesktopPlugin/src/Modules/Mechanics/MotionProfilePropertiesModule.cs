/*
 * Builds the motion-profile properties panel view model from the axis that owns the device and the
 * resolved navigator. Unlike the configure page, it looks the axis up by device id and returns
 * null only for a null device.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Load.UI.Frontend.MotionProfile.ViewModels;
using Cyravex.Plugin;
using System.ComponentModel;

namespace Desktop.Plugin.Modules.Mechanics;
internal class MotionProfilePropertiesModule : DevicePropertiesModuleBase
{
    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        if (device != null)
        {
            var project = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>();
            var axis = project.GetAxisByDevice(device.Id);
            return new PropertiesViewModel(axis, Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>());
        }

        return null;
    }
}
