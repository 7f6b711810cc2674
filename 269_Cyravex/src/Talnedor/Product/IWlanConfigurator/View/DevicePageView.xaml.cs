using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View;

/// <summary>
/// Interaction logic for DevicePageView.xaml
/// </summary>
public partial class DevicePageView : UserControl
{
    public DevicePageView()
    {
        // Loads the XAML. Any code touching named elements must come after this.
        InitializeComponent();
    }
}
