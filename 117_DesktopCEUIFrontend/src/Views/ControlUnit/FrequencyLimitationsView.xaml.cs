using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit;

/// <inheritdoc cref="UserControl"/>
/// <summary>
///     Interaction logic for FrequencyLimitationsView.xaml
/// </summary>
public partial class FrequencyLimitationsView : UserControl
{
    /// <summary>
    /// Loads the XAML-defined layout; limits shown here come entirely from bindings.
    /// </summary>
    public FrequencyLimitationsView()
    {
        InitializeComponent();
    }
}
