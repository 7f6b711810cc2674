/*
 * Code-behind for a WPF user control; all of its content comes from the XAML that the constructor
 * loads.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Views
{
    /// <summary>
    /// Interaction logic for ArticleTreeView.xaml
    /// </summary>
    public partial class ArticleTreeView : UserControl
    {
        public ArticleTreeView()
        {
            // Builds the elements from the XAML; any later code-behind logic must follow this
            // call.
            InitializeComponent();
        }
    }
}
