using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins.Logical.Views;

/// <summary>
/// Interaction logic for DeviceView.xaml
/// </summary>
public partial class DeviceView : UserControl
{
    public DeviceView()
    {
        // Loads DeviceView.xaml; its named element fields stay null until this runs.
        InitializeComponent();
    }
}
