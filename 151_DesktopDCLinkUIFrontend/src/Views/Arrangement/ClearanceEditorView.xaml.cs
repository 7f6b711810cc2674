using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Desktop.DCLink.UI.Frontend.Views.Arrangement;

/// <summary>
/// Interaction logic for ClearanceEditorView.xaml
/// </summary>
public partial class ClearanceEditorView : UserControl
{
    public ClearanceEditorView()
    {
        InitializeComponent();
    }

    private void OnClearanceEditorKeyUp(object sender, KeyEventArgs e)
    {
        // Other senders cannot move focus and are ignored.
        if (sender is not UIElement element) return;

        // Enter moves the focus on to the next element
        if (e.Key is Key.Enter)
        {
            // Stays unhandled and keeps bubbling when no next element accepts focus.
            e.Handled = element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
    }
}
