using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View.Popups;

/// <summary>
/// Interaction logic for DeviceSelectionView.xaml
/// </summary>
public partial class DeviceSelectionView : UserControl
{
    public DeviceSelectionView()
    {
        // Loads the XAML. Fields for named elements are assigned during this call.
        InitializeComponent();
    }
}
