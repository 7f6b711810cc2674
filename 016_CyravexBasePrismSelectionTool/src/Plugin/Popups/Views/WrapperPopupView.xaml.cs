/*
 * Code-behind for a popup view whose content is defined in XAML.
 */
using System.Windows.Controls;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.ViewModels;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.Views;

public partial class WrapperPopupView : PopupControl
{
    public WrapperPopupView()
    {
        // Builds the elements declared in XAML, which must happen before any of them are used.
        InitializeComponent();
    }
}
