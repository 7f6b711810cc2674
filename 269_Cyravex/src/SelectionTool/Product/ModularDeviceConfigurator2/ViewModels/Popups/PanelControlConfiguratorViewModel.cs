using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
  /// <summary>
  /// Provides the properties of the PanelControlConfigurator popup.
  /// </summary>
  public class PanelControlConfiguratorViewModel : BasePopupViewModel
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="PanelControlConfiguratorViewModel"/> class.
    /// </summary>
    /// <param name="core">The core of the configurator.</param>
    public PanelControlConfiguratorViewModel(ConfiguratorCore core)
        : base(core, PopupTypes.PanelControlConfigurator)
    {
      // The base sets a close command; clearing it here leaves this popup with no close command of
      // its own.
      ClosePopupCommand = null;
    }
  }
}
