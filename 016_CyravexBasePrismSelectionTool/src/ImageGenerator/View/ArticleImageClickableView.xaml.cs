/*
 * WPF user control; its constructor just loads the paired XAML markup and adds no logic.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.ImageGenerator.View
{
    public partial class ArticleImageClickableView : UserControl
    {
        public ArticleImageClickableView()
        {
            InitializeComponent();
        }
    }
}
