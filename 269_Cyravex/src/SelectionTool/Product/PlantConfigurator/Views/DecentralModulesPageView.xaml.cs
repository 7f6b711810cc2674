/*
 * WPF user control code-behind with no logic beyond loading markup.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views
{
    /// <summary>
    /// Interaction logic for DecentralModulesPageView.xaml
    /// </summary>
    public partial class DecentralModulesPageView : UserControl
    {
        public DecentralModulesPageView()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
