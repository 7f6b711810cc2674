/*
 * WPF user control with no code of its own beyond loading its XAML-declared layout.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for PowerSupplyPageView.xaml
    /// </summary>
    public partial class PowerSupplyPageView : UserControl
    {
        public PowerSupplyPageView()
        {
            InitializeComponent();
        }
    }
}
