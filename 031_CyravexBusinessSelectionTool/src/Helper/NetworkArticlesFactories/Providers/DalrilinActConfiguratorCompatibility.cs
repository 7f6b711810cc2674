/*
 * Selects the device's interface-module articles that expose one of the requested network types.
 * Only ordered articles are taken, only those the product service places in the "Interfacemodule"
 * group are kept, then they are filtered by direct network interfaces and de-duplicated.
 * includeModulesWithoutInterfaces is ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class DalrilinActConfiguratorCompatibility : INetworkArticleCompatibility
    {
        private readonly Device _device;
        private readonly IProductService _productService;

        public DalrilinActConfiguratorCompatibility(Device device, IProductService productService)
        {
            _device = device;
            _productService = productService;
        }

        public IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
        {
            var deviceArticles = _device.GetArticlesAllWithOrderOnly<Article>(graph);
            var validInterfaces = deviceArticles
                .Where(article => _productService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"));
            // The query is lazy: the product service and the graph are only read when the caller
            // enumerates the result.
            return
                validInterfaces.Where(article => IsNetworkCompatible(article, graph, networkTypes))
                    .Distinct();
        }

        private static bool IsNetworkCompatible(Article article, ISolutionGraph solutionGraph, IEnumerable<string> supportedNetworkTypes)
        {
            // Any null input gives false, so a null list of network types yields an empty result
            // instead of an exception.
            if (null == article || solutionGraph == null || supportedNetworkTypes == null)
                return false;
            // The types are copied once here so that the caller's sequence is not re-enumerated
            // for each interface.
            var networkTypes = supportedNetworkTypes.ToList();
            if (article.GetNetworkInterfacesDirect(solutionGraph).ToList().Any(networkInterface => networkTypes.Contains(networkInterface.NetworkType)))
                return true;
            return false;
        }
    }
}
