/*
 * Code-behind for the antenna row user control, whose elements come from XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Views
{
    public partial class AntennaRowView : UserControl
    {
        public AntennaRowView()
        {
            InitializeComponent();
        }
    }
}
