/*
 * Code-behind that only builds the view's XAML-declared element tree when constructed.
 */
namespace Cyravex.SelectionTool.Product.ProductSearch.Views
{
    public partial class ProductSearchPopup
    {
        public ProductSearchPopup()
        {
            InitializeComponent();
        }
    }
}
