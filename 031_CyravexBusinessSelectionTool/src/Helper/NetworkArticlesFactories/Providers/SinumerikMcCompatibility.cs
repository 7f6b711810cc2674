using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    public class SinumerikMcCompatibility : INetworkArticleCompatibility
    {
        private readonly Device _device;

        public SinumerikMcCompatibility(Device device)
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
            // The network types are copied once into a set for exact, case-sensitive lookups. This
            // also avoids enumerating the caller's sequence again. An empty set yields an empty
            // result.
            var networkTypesList = networkTypes.ToHashSet();

            // The query is deferred until enumeration. Distinct returns each parent article once,
            // even when several of its interfaces match.
            return graph
                .GetChildren<Model.Network.NetworkInterface>(_device)
                .Where(n => networkTypesList.Contains(n.NetworkType))
                .Select(graph.GetParent<Article>)
                .Distinct();
        }
    }
}
