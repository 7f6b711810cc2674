/*
 * Motion control catalog filter that uses the base search-text matching unchanged.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data.MotionControl
{
    internal sealed class ArticleFilter : ArticleFilterBase
    {
        public ArticleFilter(ISinumerikSearchTextProvider dataProvider) : base(dataProvider)
        {
        }
    }
}
