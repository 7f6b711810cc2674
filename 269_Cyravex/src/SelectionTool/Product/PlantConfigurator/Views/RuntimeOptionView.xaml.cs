/*
 * Code-behind for a WPF user control; construction just loads and applies its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for RuntimeOptionView.xaml
    /// </summary>
    public partial class RuntimeOptionView : UserControl
    {
        public RuntimeOptionView()
        {
            InitializeComponent();
        }
    }
}
