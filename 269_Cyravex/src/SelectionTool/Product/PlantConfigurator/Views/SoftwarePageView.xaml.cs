/*
 * WPF user control; all visuals and bindings come from XAML, loaded once by the constructor.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for SoftwarePageView.xaml
    /// </summary>
    public partial class SoftwarePageView : UserControl
    {
        public SoftwarePageView()
        {
            InitializeComponent();
        }
    }
}
