/*
 * Returns the device's unplugged, ordered articles whose part number is exactly
 * "OtherDeviceArticle" and that have at least one interface of a requested network type.
 * includeModulesWithoutInterfaces is ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class OtherDeviceCompatibility : INetworkArticleCompatibility
    {
        private readonly Device _device;

        public OtherDeviceCompatibility(Device device)
        {
            _device = device;
        }

        public IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
        {
            var otherDeviceArticles = _device.GetArticlesUnpluggedWithOrderOnly<Article>(graph)
                .Where(article => article.Mlfb == "OtherDeviceArticle");

            // The result is built eagerly, so the graph is read during this call, not when the
            // caller enumerates.
            var compatibleArticles = new List<Article>();
            foreach (var article in otherDeviceArticles)
            {
                // networkTypes is not null-checked here and is searched again for every interface.
                if (article.GetNetworkInterfaces(graph).Any(networkInterface => networkTypes.Contains(networkInterface.NetworkType)))
                {
                    compatibleArticles.Add(article);
                }
            }

            return compatibleArticles;
        }
    }
}
