using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit;

/// <inheritdoc cref="UserControl"/>
/// <summary>
///     Interaction logic for InAndOutputsView.xaml
/// </summary>
public partial class InAndOutputsView : UserControl
{
    /// <summary>
    /// Loads the XAML-defined layout; no code-behind logic follows.
    /// </summary>
    public InAndOutputsView()
    {
        InitializeComponent();
    }
}
