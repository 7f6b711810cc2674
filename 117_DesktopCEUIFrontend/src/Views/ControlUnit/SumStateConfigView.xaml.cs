using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Views.ControlUnit;

/// <inheritdoc cref="UserControl"/>
/// <summary>
///     Interaction logic for SumStateConfigView.xaml
///     The view used to display sum state details
/// </summary>
public partial class SumStateConfigView : UserControl
{
    /// <summary>
    /// Loads the XAML-defined layout; sum state details come entirely from bindings.
    /// </summary>
    public SumStateConfigView()
    {
        InitializeComponent();
    }
}
