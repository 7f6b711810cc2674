/*
 * Code-behind for a WPF user control that does nothing but load its XAML-defined content.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for ModuleRowView.xaml
    /// </summary>
    public partial class ModuleRowView : UserControl
    {
        public ModuleRowView()
        {
            InitializeComponent();
        }
    }
}
