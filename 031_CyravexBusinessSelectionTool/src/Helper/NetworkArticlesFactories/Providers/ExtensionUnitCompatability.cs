using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class ExtensionUnitCompatability : INetworkArticleCompatibility
    {
        private readonly Device _device;

        public ExtensionUnitCompatability(Device device)
        {
            _device = device;
        }

        /// <summary>
        /// Der Netzwerktyp am Backplanebus bestimmt, welche Module auf den jeweiligen Backplanebus gesteckt werden dürfen.
        /// Module, welche selbst keine Netzwerkschnittstelle haben, werden deshalb nicht behandelt, da diese direkt dem Backplanebus zugeordnet werden können.
        /// </summary>
        public IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
            => _device.GetArticlesAllWithOrderOnly<Article>(graph).Where(article => IsNetworkCompatible(article, graph, networkTypes)).Distinct();

        /// <summary>
        /// Keeps an article whose own direct interfaces carry one of the requested network types. A
        /// null article, graph or type list gives false rather than throwing.
        /// </summary>
        public static bool IsNetworkCompatible(Article article, ISolutionGraph solutionGraph, IEnumerable<string> supportedNetworkTypes)
        {
            if (null == article || solutionGraph == null || supportedNetworkTypes == null)
                return false;
            // The type list is built once here so a lazy sequence is not enumerated again for
            // every interface tested.
            var networkTypes = supportedNetworkTypes.ToList();
            return article.GetNetworkInterfacesDirect(solutionGraph).ToList().Any(networkInterface => networkTypes.Contains(networkInterface.NetworkType));
        }
    }
}
