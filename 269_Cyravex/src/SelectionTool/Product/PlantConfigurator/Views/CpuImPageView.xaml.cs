/*
 * WPF user control whose code only loads its XAML markup on construction.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    public partial class CpuImPageView : UserControl
    {
        public CpuImPageView()
        {
            InitializeComponent();
        }
    }
}
