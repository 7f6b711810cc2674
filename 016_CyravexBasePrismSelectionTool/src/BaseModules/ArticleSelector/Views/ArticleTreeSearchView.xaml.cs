/*
 * WPF user control code-behind with no members beyond a constructor that builds the control from
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Views
{
    /// <summary>
    /// Interaction logic for ArticleTreeSearchView.xaml
    /// </summary>
    public partial class ArticleTreeSearchView : UserControl
    {
        public ArticleTreeSearchView()
        {
            // Loads the XAML layout and connects named elements; without it the control would
            // render empty.
            InitializeComponent();
        }
    }
}
