using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class CloudConnectAdvancedCompatibility : INetworkArticleCompatibility
    {
        private readonly Device _device;

        public CloudConnectAdvancedCompatibility(Device device)
        {
            _device = device;
        }

        /// <summary>
        /// Filters all network compatible articles based on th given network types and returns them.
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="networkTypes"></param>
        /// <param name="includeModulesWithoutInterfaces"></param>
        /// <returns>All network compatible articles</returns>
        public IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
        {
            // The requested types are copied into a set once, up front, so each interface check is
            // a quick lookup. Matching uses the default string comparer, so it is case-sensitive.
            // No requested types means no articles.
            var networkTypesList = networkTypes.ToHashSet();

            // Evaluation is deferred, so the graph is read on enumeration. Distinct keeps one copy
            // of an article that owns several matching interfaces.
            return graph
                .GetChildren<Model.Network.NetworkInterface>(_device)
                .Where(n => networkTypesList.Contains(n.NetworkType))
                .Select(graph.GetParent<Article>)
                .Distinct();
        }
    }
}
