/*
 * Code-behind for a model view that builds its XAML content and makes Enter in a CellTextBox move
 * keyboard focus to the next control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.UI.Controls;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.Views;

/// <summary>
/// Interaction logic for MechanicalModelView.xaml
/// </summary>
public partial class MechanicalModelView : UserControl
{
    public MechanicalModelView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The cast assumes the sender is a CellTextBox; any other sender throws InvalidCastException.
    /// Other keys pass through untouched.
    /// </summary>
    private void MechanicalDataInput_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            ((CellTextBox)sender).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
    }
}
