/*
 * Finds the DownloadOrDvd string option on the MainPage composition of a configurator graph. Both
 * the article action and the main page initializer use it.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.Helper
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Helper class for access structure elements of a <see cref="OpenDevelopmentKitConfigurator" />.
    /// </summary>
    internal static class OpenDevelopmentKitConfiguratorStructureHelper
    {
        public static UserSelectionConfiguratorOptionalString GetSoftwareOption(IGraph model)
        {
            // These names must match the names the factory uses when it builds the graph.
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "DownloadOrDvd");
        }
    }
}
