/*
 * WPF user control whose constructor does nothing beyond loading its XAML markup.
 */
namespace Cyravex.SelectionTool.Product.PotentialDistribution.View; 

using System.Windows.Controls;

public partial class PotentialDistributionView : UserControl {
    public PotentialDistributionView()
    {
        InitializeComponent();
    }
}
