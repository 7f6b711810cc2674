/*
 * Builds the properties panel view model for a device from the axis that owns it and the resolved
 * navigator. Unlike the configure page, the LoadCharacteristicPropertiesViewModel is returned
 * without an Initialize call.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels;
using Cyravex.Plugin;
using System.ComponentModel;

namespace Desktop.Plugin.Modules.LoadCharacteristic;

public class LoadCharacteristicPropertiesModule : DevicePropertiesModuleBase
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

      return new LoadCharacteristicPropertiesViewModel(
          project.GetAxisByDevice(device.Id),
          Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>()
          );
    }

    return null;
  }
}
