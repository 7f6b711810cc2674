/*
 * Supplies the list of software articles offered on the open development kit main page. The list
 * is queried from the product service held by the meta infos.
 */
using System.Collections.Generic;
using Cyravex.Business;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.Helper
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Implements helper methods for the open development kit configurator.
    /// </summary>
    internal static class OpenDevelopmentKitConfiguratorHelper
    {

        public static IEnumerable<string> GetSoftwareVersion(ProductsConfiguratorMetaInfos metaInfos)
        {
            // Asks for articles of device type OpenDevelopmentKit and keeps only the newest
            // editions; the service's result is returned unchanged.
            return metaInfos.ProductService.GetArticlesForDeviceType(
                "OpenDevelopmentKit",
                false,
                EditionsFilterMode.OnlyNewest,
                false);
        }
    }
}
