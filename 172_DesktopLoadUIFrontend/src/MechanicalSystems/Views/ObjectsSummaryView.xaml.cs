/*
 * Code-behind for a summary view that builds its XAML content and turns Enter in a CellTextBox
 * into a move to the next focusable control.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.UI.Controls;
namespace Desktop.Load.UI.Frontend.MechanicalSystems.Views;

/// <summary>
/// Interaction logic for ObjectsSummaryView.xaml
/// </summary>
public partial class ObjectsSummaryView : UserControl
{
    public ObjectsSummaryView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Handled is never set, so the key event keeps routing. A null sender skips the move; a
    /// non-CellTextBox sender throws.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            ((CellTextBox)sender)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
    }
}
