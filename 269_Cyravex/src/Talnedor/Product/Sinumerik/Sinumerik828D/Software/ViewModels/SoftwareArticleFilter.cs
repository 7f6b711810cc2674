/*
 * Binds the shared filtering of ArticleFilterBase to the 828D data provider; MasterViewModel
 * passes it MLFBs and search text through FilterItems.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.ViewModels
{
    internal class SoftwareArticleFilter : ArticleFilterBase
    {
        public SoftwareArticleFilter(ISinumerik828DDataProvider provider)
            : base(provider)
        {
        }
    }
}
