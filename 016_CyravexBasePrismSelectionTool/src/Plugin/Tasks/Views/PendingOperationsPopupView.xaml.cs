/*
 * Popup control view whose constructor builds its XAML-declared content by calling
 * InitializeComponent.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Tasks.Views;

public partial class PendingOperationsPopupView : PopupControl
{
    public PendingOperationsPopupView()
    {
        InitializeComponent();
    }
}
