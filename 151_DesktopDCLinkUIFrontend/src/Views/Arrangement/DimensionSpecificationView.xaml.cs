using System.Windows.Controls;

namespace Desktop.DCLink.UI.Frontend.Views.Arrangement;

/// <summary>
/// Interaction logic for DimensionSpecificationView.xaml
/// </summary>
public partial class DimensionSpecificationView : UserControl
{
    public DimensionSpecificationView()
    {
        // Wires the event handlers and named parts declared in the XAML.
        InitializeComponent();
    }
}
