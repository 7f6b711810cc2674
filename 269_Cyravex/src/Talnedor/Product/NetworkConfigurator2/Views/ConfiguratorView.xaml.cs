/*
 * WPF user-control code-behind; its construction only loads the XAML-defined layout.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator2.Views
{
    using System.Windows.Controls;
    public partial class ConfiguratorView : UserControl
    {
        public ConfiguratorView()
        {
            InitializeComponent();
        }
    }
}
