using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit;

/// <inheritdoc cref="UserControl"/>
/// <summary>
///     Interaction logic for AssignmentView.xaml
///     The view used to display the assignment of the CU
/// </summary>
public partial class AssignmentView : UserControl
{
    /// <summary>
    /// Loads the XAML-defined layout; everything shown by this view comes from bindings declared
    /// there.
    /// </summary>
    public AssignmentView()
    {
        InitializeComponent();
    }
}
