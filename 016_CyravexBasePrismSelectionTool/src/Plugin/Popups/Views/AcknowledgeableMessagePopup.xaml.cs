/*
 * Code-behind for a popup view whose layout and content are defined entirely in its XAML markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.Views;

public partial class AcknowledgeableMessagePopup : PopupControl
{
    public AcknowledgeableMessagePopup()
    {
        InitializeComponent();
    }
}
