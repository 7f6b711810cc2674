using Cyravex.Windows.Controls.Popup;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Views.Popups;

public partial class PanelControlConfiguratorView : PopupControl
{
    /// <summary>
    /// PopupControl here is resolved from Cyravex.Windows.Controls.Popup, not the Prism popup
    /// namespace.
    /// </summary>
    public PanelControlConfiguratorView() { InitializeComponent(); }
}
