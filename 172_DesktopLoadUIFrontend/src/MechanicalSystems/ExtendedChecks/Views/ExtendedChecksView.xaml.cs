/*
 * WPF code-behind for a user control; its constructor only builds the XAML-declared layout.
 */
using System.Windows.Controls;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ExtendedChecks.Views;

public partial class ExtendedChecksView : UserControl
{
    public ExtendedChecksView()
    {
        InitializeComponent();
    }
}
