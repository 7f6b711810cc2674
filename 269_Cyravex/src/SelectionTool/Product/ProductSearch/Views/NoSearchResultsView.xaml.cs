/*
 * Code-behind for a WPF UserControl with no logic of its own; all content comes from XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.ProductSearch.Views
{
    /// <summary>
    /// Interaktionslogik für NoSearchResultsView.xaml
    /// </summary>
    public partial class NoSearchResultsView : UserControl
    {
        public NoSearchResultsView()
        {
            InitializeComponent();
        }
    }
}
