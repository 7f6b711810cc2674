using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View;

/// <summary>
/// Interaction logic for OverviewPageView.xaml
/// </summary>
public partial class OverviewPageView : UserControl
{
    public OverviewPageView()
    {
        // Loads the XAML. Named elements are null until this call returns.
        InitializeComponent();
    }
}
