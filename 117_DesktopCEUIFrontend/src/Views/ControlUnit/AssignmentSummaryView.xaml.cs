using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit;

/// <inheritdoc cref="UserControl"/>
/// <summary>
///     Interaction logic for AssignmentSummaryView.xaml
///     The view used to display the assignment summaries of the CU
/// </summary>
public partial class AssignmentSummaryView : UserControl
{
    /// <summary>
    /// Loads the XAML-defined layout; the view has no code-behind logic beyond this, so behaviour
    /// lives in bindings.
    /// </summary>
    public AssignmentSummaryView()
    {
        InitializeComponent();
    }
}
