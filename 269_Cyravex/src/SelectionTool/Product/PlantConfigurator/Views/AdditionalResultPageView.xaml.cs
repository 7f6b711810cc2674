/*
 * WPF user control code-behind whose appearance and bindings are defined entirely in the matching
 * XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for AdditionalResultPageView.xaml
    /// </summary>
    public partial class AdditionalResultPageView : UserControl
    {
        public AdditionalResultPageView()
        {
            InitializeComponent();
        }
    }
}
