/*
 * Forwards the graph, the stored device and the requested types to UnknownDeviceTypeNetworking and
 * returns its result. includeModulesWithoutInterfaces is dropped, so that helper never sees it.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class UnknownDeviceTypeCompatibility : INetworkArticleCompatibility
    {
        private readonly Device _device;

        public UnknownDeviceTypeCompatibility(Device device)
        {
            _device = device;
        }

        public IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
            => UnknownDeviceTypeNetworking.GetNetworkCompatibleArticles(graph, _device, networkTypes);
    }
}
