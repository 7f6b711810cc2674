/*
 * Builds the properties panel view model for the load-cycle import page from the axis that owns
 * the device and the resolved navigator. When no device is given, null is returned and nothing is
 * shown.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Load.UI.Frontend.LoadCycle.ViewModels;
using Cyravex.Plugin;
using System.ComponentModel;

namespace Desktop.Plugin.Modules.LoadCycleImport;
internal class LoadCycleImportPropertiesModule : DevicePropertiesModuleBase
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
            // The axis is looked up by device id, not through the device's group.
            var axis = project.GetAxisByDevice(device.Id);

            return new LoadCycleImportPropertiesViewModel(
              axis,
              Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>()
          );
        }

        return null;
    }
}
