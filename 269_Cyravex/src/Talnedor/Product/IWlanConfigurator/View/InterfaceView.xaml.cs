using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View;

/// <summary>
/// Interaction logic for InterfaceView.xaml
/// </summary>
public partial class InterfaceView : UserControl
{
    public InterfaceView()
    {
        // Loads the XAML. Fields for named elements are assigned during this call.
        InitializeComponent();
    }
}
