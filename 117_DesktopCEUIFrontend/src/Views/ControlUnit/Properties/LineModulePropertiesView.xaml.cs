using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit.Properties;

/// <inheritdoc cref="UserControl" />
/// <summary>
///     Interaction logic for LineModulePropertiesView.xaml
/// </summary>
public partial class LineModulePropertiesView : UserControl
{
    /// <summary>
    /// Loads the XAML-defined layout; no code-behind logic follows.
    /// </summary>
    public LineModulePropertiesView()
    {
        InitializeComponent();
    }
}
