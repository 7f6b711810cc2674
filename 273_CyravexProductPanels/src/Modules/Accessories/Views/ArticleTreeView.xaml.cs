/*
 * WPF control code-behind: the constructor only calls InitializeComponent to build the XAML
 * content.
 */
using System.Windows.Controls;

namespace Cyravex.Product.Panels.Modules.Accessories.Views
{
    public partial class ArticleTreeView : UserControl
    {
        public ArticleTreeView()
        {
            InitializeComponent();
        }
    }
}
