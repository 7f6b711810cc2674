using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit.TerminalModule;

/// <inheritdoc cref="UserControl" />
/// <summary>
///     Interaction logic for TerminalModules.xaml
///     The view used to display the control unit terminal module with all the associated
///     terminals
/// </summary>
public partial class TerminalModules : UserControl
{
    public TerminalModules()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Runs in the preview (tunnelling) phase, so it sees Enter before the focused field handles
    /// it.
    /// </summary>
    private void UIElement_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        var element = e.OriginalSource as UIElement;

        // Pressing Enter moves the focus on to the next element.
        if (e.Key == Key.Enter)
        {
            // Marks Enter handled even when focus cannot move, so the field never receives the key
            // itself.
            e.Handled = true;

            if (element != null)
            {
                // Next follows tab order, so fields with IsTabStop false are skipped.
                element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}
