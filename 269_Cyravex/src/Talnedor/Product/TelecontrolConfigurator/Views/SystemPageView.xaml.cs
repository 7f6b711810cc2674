/*
 * Code-behind for the system page user control; its content comes from XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Views
{
    public partial class SystemPageView : UserControl
    {
        public SystemPageView()
        {
            InitializeComponent();
        }
    }
}
