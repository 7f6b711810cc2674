using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Views;

/// <summary>
/// Interaction logic for PropertiesItemsView.xaml
/// </summary>
public partial class PropertiesItemsView : UserControl
{
    public PropertiesItemsView()
    {
        // InitializeComponent loads the XAML markup, so named elements and bindings exist only
        // after this call.
        InitializeComponent();
    }
}
