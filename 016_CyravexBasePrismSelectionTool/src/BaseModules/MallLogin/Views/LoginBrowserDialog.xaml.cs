/*
 * Code-behind for a popup dialog whose constructor only loads its XAML layout.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.Views;

public partial class LoginBrowserDialog : PopupControl
{
    public LoginBrowserDialog()
    {
        InitializeComponent();
    }
}
