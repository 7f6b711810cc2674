/*
 * Code-behind for the antenna item user control; its content is defined in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Views
{
    public partial class AntennaItemView : UserControl
    {
        public AntennaItemView()
        {
            // Builds the XAML-defined content, without which the control stays empty.
            InitializeComponent();
        }
    }
}
