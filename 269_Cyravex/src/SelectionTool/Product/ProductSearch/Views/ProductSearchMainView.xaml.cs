/*
 * Code-behind for a WPF UserControl that only loads its XAML markup in the constructor.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.ProductSearch.Views
{
    /// <summary>
    /// Interaktionslogik für ProductSearchMainView.xaml
    /// </summary>
    public partial class ProductSearchMainView : UserControl
    {
        public ProductSearchMainView()
        {
            // Builds the child elements declared in XAML, so they exist once construction ends.
            InitializeComponent();
        }
    }
}
