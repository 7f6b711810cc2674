/*
 * Lists four display modes for article lists, from article selection to technical comparison.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core.Model
{
    public enum ArticleListMode
    {
        ArticleSelection,
        OpenCatalog,
        SingleSelection,
        TechnicalComparison
    }
}
