/*
 * Code-behind for a WPF user control; the constructor only loads the XAML and adds no behavior.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for AsiSystemPageView.xaml
    /// </summary>
    public partial class AsiSystemPageView : UserControl
    {
        public AsiSystemPageView()
        {
            InitializeComponent();
        }
    }
}
