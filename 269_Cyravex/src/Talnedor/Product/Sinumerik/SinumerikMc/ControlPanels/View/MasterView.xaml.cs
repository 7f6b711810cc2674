/*
 * Code-behind that only loads the control's XAML markup and adds no logic.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.View
{
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            InitializeComponent();
        }
    }
}
