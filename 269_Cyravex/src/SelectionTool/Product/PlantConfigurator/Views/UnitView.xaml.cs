/*
 * User control whose code-behind only initializes the layout described by its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views;

public partial class UnitView : UserControl
{
    public UnitView()
    {
        InitializeComponent();
    }
}
