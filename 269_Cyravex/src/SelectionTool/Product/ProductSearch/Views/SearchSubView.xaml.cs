/*
 * Code-behind with no logic of its own beyond loading its XAML.
 */
namespace Cyravex.SelectionTool.Product.ProductSearch.Views
{
    public partial class SearchSubView
   {
       public SearchSubView()
       {
           InitializeComponent();
       }
   }
}
