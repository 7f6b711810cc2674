/*
 * Code-behind whose constructor just loads the XAML markup for this view.
 */
namespace Cyravex.SelectionTool.Product.ProductSearch.Views
{
    public partial class ResultsSubView
   {
       public ResultsSubView()
       {
           InitializeComponent();
       }
   }
}
