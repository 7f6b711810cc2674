/*
 * Reports whether an article number offers a network interface whose network type is exactly
 * "Profibus", using the interfaces the product service lists for that article.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper
{
    public static class MigratedNetworkHelper
    {
        public static bool ArticleSupportsProfibus(IProductService productService, string mlfb)
        {
            return productService.GetNetworkInterfacesWithNetworkPorts(mlfb).Select(pair => pair.Key.NetworkType).Contains("Profibus");
        }
    }
}
