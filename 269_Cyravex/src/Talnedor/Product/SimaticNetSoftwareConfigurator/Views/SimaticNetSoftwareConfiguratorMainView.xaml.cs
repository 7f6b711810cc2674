/*
 * Code-behind for the configurator's main view control; its constructor only builds the XAML
 * layout.
 */
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Views;

using System.Windows.Controls;

public partial class SimaticNetSoftwareConfiguratorMainView : UserControl
{
    public SimaticNetSoftwareConfiguratorMainView()
    {
        InitializeComponent();
    }
}
