/*
 * Returns the device's ordered articles that have at least one network interface of a requested
 * type, without duplicates. includeModulesWithoutInterfaces is ignored, and the filtering runs
 * lazily when the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class Sinumeric808DAdvancedCompatibility : INetworkArticleCompatibility
    {
        private readonly Device _device;

        public Sinumeric808DAdvancedCompatibility(Device device)
        {
            _device = device;
        }

        public IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
        {
            // The HashSet gives constant-time lookups and copies the types immediately; a null
            // sequence throws right here rather than during enumeration.
            var networkTypesList = new HashSet<string>(networkTypes);
            var deviceArticles = _device.GetArticlesAllWithOrderOnly<Article>(graph);
            return
                deviceArticles.Where(
                        article =>
                            article.GetNetworkInterfaces(graph).Any(networkInterface => networkTypesList.Contains(networkInterface.NetworkType)))
                    .Distinct();
        }
    }
}
