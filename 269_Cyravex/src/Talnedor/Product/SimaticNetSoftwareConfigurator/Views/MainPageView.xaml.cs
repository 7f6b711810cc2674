/*
 * Code-behind for the main page control; it only loads its XAML.
 */
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Views;

using System.Windows.Controls;

public partial class MainPageView : UserControl
{
    public MainPageView()
    {
        InitializeComponent();
    }
}
