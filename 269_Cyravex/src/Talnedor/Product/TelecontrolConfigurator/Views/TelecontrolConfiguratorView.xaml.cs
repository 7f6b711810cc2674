/*
 * Code-behind for the telecontrol configurator user control, with its layout defined in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Views
{
    public partial class TelecontrolConfiguratorView : UserControl
    {
        public TelecontrolConfiguratorView()
        {
            InitializeComponent();
        }
    }
}
