using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class Sinumerik828DCompatibility : INetworkArticleCompatibility
    {
        private readonly Device _device;

        public Sinumerik828DCompatibility(Device device)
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
            // The types are put into a set once, so membership checks stay cheap and the input is
            // not re-enumerated. String matching is exact and case-sensitive. Empty input yields
            // no articles.
            var networkTypesList = networkTypes.ToHashSet();

            // The query is lazy and runs on enumeration. Distinct keeps one copy of an article
            // that has more than one matching interface.
            return graph
                .GetChildren<Model.Network.NetworkInterface>(_device)
                .Where(n => networkTypesList.Contains(n.NetworkType))
                .Select(graph.GetParent<Article>)
                .Distinct();
        }
    }
}
