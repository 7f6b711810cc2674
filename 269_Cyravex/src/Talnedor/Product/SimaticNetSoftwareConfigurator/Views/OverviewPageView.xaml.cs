/*
 * Code-behind for the overview page control; its constructor only loads the XAML.
 */
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Views;

using System.Windows.Controls;

public partial class OverviewPageView : UserControl
{
    public OverviewPageView()
    {
        InitializeComponent();
    }
}
