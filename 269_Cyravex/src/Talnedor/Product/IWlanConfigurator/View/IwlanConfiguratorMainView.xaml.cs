using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View;

/// <summary>
/// Interaction logic for IwlanConfiguratorMainView.xaml
/// </summary>
public partial class IwlanConfiguratorMainView : UserControl
{
    public IwlanConfiguratorMainView()
    {
        // Builds the main view's visual tree from XAML. Keep this first.
        InitializeComponent();
    }
}
