using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View;

/// <summary>
/// Interaction logic for DeviceView.xaml
/// </summary>
public partial class DeviceView : UserControl
{
    public DeviceView()
    {
        // Builds the visual tree defined in DeviceView.xaml before anything else runs.
        InitializeComponent();
    }
}
