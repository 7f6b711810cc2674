using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.Views;

/// <summary>
/// Interaction logic for MainPageView.xaml
/// </summary>
public partial class MainPageView : UserControl
{
    public MainPageView()
    {
        // Named elements such as GoToIpcConfiguratorButton stay null until this call.
        InitializeComponent();
    }
}
