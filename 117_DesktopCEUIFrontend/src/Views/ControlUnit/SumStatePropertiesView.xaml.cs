using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit;

/// <inheritdoc cref="UserControl" />
/// <summary>
/// Interaction logic for SumStatePropertiesView.xaml
/// The view used to display the sum state properties
/// </summary>
public partial class SumStatePropertiesView : UserControl
{
    /// <summary>
    /// Loads the XAML-defined layout; the properties come entirely from bindings.
    /// </summary>
    public SumStatePropertiesView()
    {
        InitializeComponent();
    }
}
