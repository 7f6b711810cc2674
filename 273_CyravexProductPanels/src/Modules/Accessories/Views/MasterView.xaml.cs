/*
 * Code-behind whose constructor simply loads this WPF user control's content defined in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Product.Panels.Modules.Accessories.Views
{
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            InitializeComponent();
        }
    }
}
