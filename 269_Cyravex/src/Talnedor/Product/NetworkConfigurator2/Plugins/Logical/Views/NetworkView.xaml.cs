using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Plugins.Logical.Views;

/// <summary>
/// Interaction logic for NetworkView.xaml
/// </summary>
public partial class NetworkView : UserControl
{
    public NetworkView()
    {
        // Loads NetworkView.xaml; its named element fields stay null until this runs.
        InitializeComponent();
    }
}
