/*
 * Supplies the configure page for a device's load characteristic. When the host shows it,
 * OnShowViewModel looks up the axis that owns the device in the resolved project, builds a
 * LoadCharacteristicViewModel around that axis with services taken from Resolver, and initializes
 * it. OnHideViewModel passes the view model to SizerModuleHelper.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Globalization;
using System.ComponentModel;
using System.Globalization;

namespace Desktop.Plugin.Modules.LoadCharacteristic;

public class LoadCharacteristicModule : DeviceModuleBase
{
  public override string Category => DeviceModuleTypes.DimensioningType;

  public override string GetTitle(CultureInfo culture)
  {
    // The title is the translation of a resource key, and the culture argument is not used.
    return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Configure");
  }

  protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
  {
    SizerModuleHelper.HandleOnHide(viewModel);
  }

  protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
  {
    // A null device yields no view model, so nothing is shown.
    if (device != null)
    {
      var project = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>();

      var viewModel = new LoadCharacteristicViewModel(
          project.GetAxisByDevice(device.Id),
          Resolver.Resolve<Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves.ISS_CreateLoadCharacteristicCurves>(),
          Resolver.Resolve<ISizerDesktopGlobalization>(),
          Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>(),
          Resolver.Resolve<Common.Infrastructure.Commons.Observer.IChangeObserver>(),
          Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>()?.GetLogger("Controller")
          );

      viewModel.Initialize();

      return viewModel;
    }

    return null;
  }
}
