/*
 * Builds the properties panel view model for a device's load cycle from the axis that owns the
 * device and the resolved navigator. A null device gives no view model.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Load.UI.Frontend.LoadCycle.ViewModels;
using Cyravex.Plugin;
using System.ComponentModel;

namespace Desktop.Plugin.Modules.LoadCycle;
internal class LoadCyclePropertiesModule : DevicePropertiesModuleBase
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
            // GetAxisByDevice maps the device id to its axis, and the result is handed to the view
            // model as returned.
            var axis = project.GetAxisByDevice(device.Id);

            return new LoadCyclePropertiesViewModel(
              axis,
              Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>()
          );
        }

        return null;
    }
}
