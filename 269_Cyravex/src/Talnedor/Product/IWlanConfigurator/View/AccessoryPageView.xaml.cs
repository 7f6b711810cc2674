using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View;

/// <summary>
/// Interaction logic for AccessoryPageView.xaml
/// </summary>
public partial class AccessoryPageView : UserControl
{
    public AccessoryPageView()
    {
        // Loads the XAML. Named elements stay null until this call returns.
        InitializeComponent();
    }
}
