/*
 * Code-behind for a WPF user control; construction just builds its XAML-declared element tree.
 */
using System.Windows.Controls;

namespace Cyravex.Product.Panels.Modules.Accessories.Views
{
    public partial class ArticleSummaryView : UserControl
    {
        public ArticleSummaryView()
        {
            InitializeComponent();
        }
    }
}
