/*
 * WPF user control code-behind whose constructor only builds the element tree declared in XAML.
 */
namespace Cyravex.SelectionTool.Product.PotentialDistribution.View; 

using System.Windows.Controls;

public partial class PotentialDistributionRackView : UserControl 
{
    public PotentialDistributionRackView()
    {
        InitializeComponent();
    }
}
