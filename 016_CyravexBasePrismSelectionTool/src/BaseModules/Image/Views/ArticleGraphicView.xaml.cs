/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views {
    public partial class ArticleGraphicView : UserControl { 
        public ArticleGraphicView() {
            InitializeComponent();
        }
    }
}
