using System.Windows.Controls;

namespace Desktop.DCLink.UI.Frontend.Views.Arrangement;

/// <summary>
/// Interaction logic for RegenerativePowerDetailsView.xaml
/// </summary>
public partial class RegenerativePowerDetailsView : UserControl
{
    public RegenerativePowerDetailsView()
    {
        // Builds the element tree from the XAML before any binding applies.
        InitializeComponent();
    }
}
