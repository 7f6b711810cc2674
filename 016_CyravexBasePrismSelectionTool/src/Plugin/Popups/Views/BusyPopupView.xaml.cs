/*
 * Code-behind for a popup view; its constructor only loads the layout declared in XAML.
 */
using System.Windows.Controls;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.Views;

public partial class BusyPopupView : PopupControl
{
    public BusyPopupView()
    {
        InitializeComponent();
    }
}
