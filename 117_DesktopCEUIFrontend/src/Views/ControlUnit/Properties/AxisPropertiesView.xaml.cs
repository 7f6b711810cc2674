using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit.Properties;

/// <inheritdoc cref="UserControl" />
/// <summary>
///     Interaction logic for AxisPropertiesView.xaml
/// </summary>
public partial class AxisPropertiesView : UserControl
{
    /// <summary>
    /// Loads the XAML-defined layout; no code-behind logic follows.
    /// </summary>
    public AxisPropertiesView()
    {
        InitializeComponent();
    }
}
