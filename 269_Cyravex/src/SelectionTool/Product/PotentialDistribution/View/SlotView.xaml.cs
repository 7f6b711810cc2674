/*
 * WPF user control whose constructor only loads its XAML layout.
 */
namespace Cyravex.SelectionTool.Product.PotentialDistribution.View;

using System.Windows.Controls;

public partial class SlotView : UserControl
{
    public SlotView()
    {
        InitializeComponent();
    }
}
