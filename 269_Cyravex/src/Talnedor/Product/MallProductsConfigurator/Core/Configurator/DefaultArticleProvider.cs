// DefaultArticleProvider: the articles an external configurator shows for a device, taken from the solution graph.
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
    /// <summary>
    /// All articles of the device, order-only ones included and order deltas left out: the same set that
    /// CreateOrUpdateMallProductsArticleCommand replaces with a configurator's result.
    /// </summary>
    internal class DefaultArticleProvider : IArticleProvider
    {
        private readonly ISolutionGraph _solutionGraph;

        public DefaultArticleProvider(ISolutionGraph solutionGraph)
        {
            _solutionGraph = solutionGraph;
        }

        public IEnumerable<Article> GetArticles(Device fromDevice)
        {
            return fromDevice.GetArticlesAllWithOrderOnly<Article>(_solutionGraph);
        }
    }
}
