/*
 * Code-behind for a WPF user control that holds no state; creating it loads the layout from its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Views
{
    /// <summary>
    /// Interaction logic for ArticleSummaryView.xaml
    /// </summary>
    public partial class ArticleSummaryView : UserControl
    {
        public ArticleSummaryView()
        {
            // Creates the elements defined in the XAML; code that uses named elements must run
            // after this call.
            InitializeComponent();
        }
    }
}
