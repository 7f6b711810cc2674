/*
 * Returns the device's order-only articles that have at least one direct network interface of a
 * requested type, without looking into sub-articles the way the default strategy can.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class ComfortPanelProCompatability : INetworkArticleCompatibility
    {

        /// <summary>
        /// Returns false for any null argument, and otherwise returns true as soon as one direct
        /// interface has a type in the supported list.
        /// </summary>
        public static bool IsNetworkCompatible(Article article, ISolutionGraph solutionGraph, IEnumerable<string> supportedNetworkTypes)
        {
            if (null == article || solutionGraph == null || supportedNetworkTypes == null)
            {
                return false;
            }
            // The list is built once so the supported types are not enumerated again for each
            // interface.
            var supportedNetworkTypesList = supportedNetworkTypes.ToList();

            return article.GetNetworkInterfacesDirect(solutionGraph)
                .ToList().Any(networkInterface => supportedNetworkTypesList.Contains(networkInterface.NetworkType));
        }

        private readonly Device _device;

        public ComfortPanelProCompatability(Device device)
        {
            _device = device;
        }

        public IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
        {
            // The includeModulesWithoutInterfaces flag plays no part here, and Distinct drops
            // articles that appear more than once.
            return _device.GetArticlesAllWithOrderOnly<Article>(graph, false)
                .Where(article => IsNetworkCompatible(article, graph, networkTypes))
                .Distinct();
        }
    }
}
