/*
 * Finds the device's articles that can join a network of the given types. A product property
 * chooses the candidates: order-only articles with racks preferred, or else the unplugged racks. A
 * rack with a matching interface of its own is taken whole. Otherwise each plugged module is
 * checked down through its sub-articles, and either the module or its rack is added. Non-rack
 * candidates are checked with the same recursive test.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    internal class DefaultCompatibility : INetworkArticleCompatibility
    {
        /// <summary>
        /// Returns true when the article itself has a direct interface of a supported type. With
        /// depthInvestigation set, it also searches sub-articles at any depth, and each level of
        /// the recursion again uses depthInvestigation set to true.
        /// </summary>
        public static bool IsNetworkCompatible(Article article, ISolutionGraph solutionGraph, IEnumerable<string> supportedNetworkTypes, bool depthInvestigation)
        {
            if (null == article || solutionGraph == null || supportedNetworkTypes == null)
            {
                return false;
            }
            // The materialized list is passed down the recursion, so the caller's enumerable is
            // read only once.
            List<string> supportedNetworkTypesList = supportedNetworkTypes.ToList();

            if (article.GetNetworkInterfacesDirect(solutionGraph).ToList()
                .Any(networkInterface => supportedNetworkTypesList.Contains(networkInterface.NetworkType)))
            {
                return true;
            }

            if (!depthInvestigation)
            {
                return false;
            }

            return article.GetSubArticlesDirect<Article>(solutionGraph)
                .Any(subArticles => IsNetworkCompatible(subArticles, solutionGraph, supportedNetworkTypesList, true));
        }

        private readonly Device _device;
        private readonly IProductService _productService;

        public DefaultCompatibility(Device device, IProductService productService)
        {
            _device = device;
            _productService = productService;
        }

        public IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false)
        {
            List<Article> allSupportedArticles;

            var result = new List<Article>();
            bool returnAllRacks = false;

            if (_productService.GetArticlePropertyValue(_device.ProductType, "UseUnpluggedArticlesForNetworking").AsBool())
            {
                var orderArticles = _device.GetArticlesAllWithOrderOnly<Article>(graph, false).ToList();
                
                // An IWLAN device asked for a 24 V DC network type yields no articles at all when
                // its order already holds any power supply.
                if (_device.ProductType == "IWLAN" &&
                    networkTypes.Any(networkType => NetworkTypes.Dc24VoltTypes.Contains(networkType))
                    && orderArticles.Any(article => _productService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply")))
                {
                    return new List<Article>();
                }

                // Racks are preferred. When there are none, the non-rack articles become the
                // candidates; when there are some, returnAllRacks makes matching modules stand in
                // for their rack.
                allSupportedArticles = orderArticles.Where(article => article is Rack).ToList();

                if (!allSupportedArticles.Any())
                {
                    allSupportedArticles = orderArticles.Where(article => !(article is Rack)).ToList();
                }
                else
                {
                    returnAllRacks = true;
                }
            }
            else
            {
                // Without the property, only the device's unplugged racks are candidates.
                allSupportedArticles = _device.GetArticlesUnplugged<Rack>(graph).OfType<Article>().ToList();
            }

            foreach (var article in allSupportedArticles)
            {
                if (article is Rack)
                {
                    // Depth is off here, so only the rack's own interfaces count. A match adds the
                    // rack and skips its modules.
                    if (IsNetworkCompatible(article, graph, networkTypes, false))
                    {
                        result.Add(article);
                        continue;
                    }

                    foreach(var slot in (article as Rack).GetSlots(graph))
                    {
                        // Empty slots have no plugged article and are skipped.
                        var module = slot.PluggedArticle(graph);

                        if (null == module)
                        {
                            continue;
                        }

                        // With includeModulesWithoutInterfaces set, every plugged module is
                        // accepted without an interface check.
                        if (includeModulesWithoutInterfaces || IsNetworkCompatible(module, graph, networkTypes, true))
                        {
                            // In rack mode the rack is added once per matching module; for
                            // example, a rack with two matching modules is added twice and left
                            // once by Distinct.
                            result.Add(returnAllRacks ? article : module);
                        }
                    }
                }
                else if (IsNetworkCompatible(article, graph, networkTypes, true))
                {
                    result.Add(article);
                }
            }
            return result.Distinct();
        }
    }
}
