/*
 * User control whose constructor only builds the element tree declared in its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views;

public partial class SystemPageView : UserControl
{
    public SystemPageView()
    {
        InitializeComponent();
    }
}
