using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class TimCompatibility : INetworkArticleCompatibility
    {
        private readonly Device _device;

        public TimCompatibility(Device device)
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
            // The types are built into a set once, which gives cheap, case-sensitive membership
            // checks and a single pass over the input. An empty input returns no articles.
            var networkTypesList = networkTypes.ToHashSet();
            
            // The query is deferred, so the graph is walked only when the result is enumerated.
            // Distinct gives one entry per article, however many of its interfaces match.
            return graph
                .GetChildren<Model.Network.NetworkInterface>(_device)
                .Where(n => networkTypesList.Contains(n.NetworkType))
                .Select(graph.GetParent<Article>)
                .Distinct();
        }
    }
}
