/*
 * WPF code-behind whose constructor only builds the XAML-defined controls.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.OrderList.View
{
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            InitializeComponent();
        }
    }
}
