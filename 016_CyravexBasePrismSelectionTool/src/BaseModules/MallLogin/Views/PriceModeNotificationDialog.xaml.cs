/*
 * Code-behind for a popup dialog; constructing it just builds the controls declared in its XAML.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.Views;

public partial class PriceModeNotificationDialog : PopupControl
{
    public PriceModeNotificationDialog()
    {
        InitializeComponent();
    }
}
