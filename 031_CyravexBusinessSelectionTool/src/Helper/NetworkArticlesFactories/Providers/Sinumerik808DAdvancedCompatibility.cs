using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class Sinumerik808DAdvancedCompatibility : INetworkArticleCompatibility
    {
        private readonly Device _device;

        public Sinumerik808DAdvancedCompatibility(Device device)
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
            // The caller's sequence is enumerated exactly once, here, into a set used for
            // case-sensitive lookups. If no types are requested, nothing matches and the result is
            // empty.
            var networkTypesList = networkTypes.ToHashSet();

            // Nothing is read from the graph until the caller enumerates. Distinct removes repeats
            // when several matching interfaces share one parent article.
            return graph
                .GetChildren<Model.Network.NetworkInterface>(_device)
                .Where(n => networkTypesList.Contains(n.NetworkType))
                .Select(graph.GetParent<Article>)
                .Distinct();
        }
    }
}
