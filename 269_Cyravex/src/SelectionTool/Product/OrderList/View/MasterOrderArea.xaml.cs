// The order list's area of the selected configuration, which MasterView.xaml places (missing from the tree; its layout
// is not rebuilt).
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.OrderList.View
{
    public partial class MasterOrderArea : UserControl
    {
        public MasterOrderArea()
        {
            InitializeComponent();
        }
    }
}
