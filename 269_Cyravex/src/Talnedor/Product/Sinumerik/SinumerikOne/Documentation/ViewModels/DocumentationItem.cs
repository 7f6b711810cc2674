/*
 * Article list entry for a documentation article that carries only its Mlfb string.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.ViewModels
{
    internal class DocumentationItem : Core.Model.ArticleListItem
    {
        public DocumentationItem(string mlfb)
        {
            Mlfb = mlfb;
        }
    }
}
