/*
 * User control whose constructor loads its XAML layout and named elements, nothing more.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views;

public partial class UnitNameListView : UserControl
{
    public UnitNameListView()
    {
        InitializeComponent();
    }
}
