/*
 * Declares a WPF user control whose only code loads its markup; all content comes from XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for CentralModulesPageView.xaml
    /// </summary>
    public partial class CentralModulesPageView : UserControl
    {
        public CentralModulesPageView()
        {
            InitializeComponent();
        }
    }
}
