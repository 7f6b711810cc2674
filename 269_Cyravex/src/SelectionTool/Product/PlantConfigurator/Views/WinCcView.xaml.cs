/*
 * User control with a constructor that does nothing but load its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views;

public partial class WinCcView : UserControl
{
    public WinCcView()
    {
        InitializeComponent();
    }
}
