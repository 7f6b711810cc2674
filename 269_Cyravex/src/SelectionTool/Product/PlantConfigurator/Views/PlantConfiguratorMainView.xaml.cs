/*
 * Code-behind of a WPF user control; its only work is loading the layout declared in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for PlantConfiguratorMainView.xaml
    /// </summary>
    public partial class PlantConfiguratorMainView : UserControl
    {
        public PlantConfiguratorMainView()
        {
            InitializeComponent();
        }
    }
}
