using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class ScalanceLpe9403AdvancedCompatibility : INetworkArticleCompatibility
    {
        private readonly Device _device;

        public ScalanceLpe9403AdvancedCompatibility(Device device)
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
            // The network types are read once, eagerly, into a set. Each interface type is then
            // matched by exact, case-sensitive string comparison. An empty request returns no
            // articles.
            var networkTypesList = networkTypes.ToHashSet();

            // The graph is walked only when the result is enumerated. Distinct collapses an
            // article that owns more than one matching interface into a single entry.
            return graph
                .GetChildren<Model.Network.NetworkInterface>(_device)
                .Where(n => networkTypesList.Contains(n.NetworkType))
                .Select(graph.GetParent<Article>)
                .Distinct();
        }
    }
}
