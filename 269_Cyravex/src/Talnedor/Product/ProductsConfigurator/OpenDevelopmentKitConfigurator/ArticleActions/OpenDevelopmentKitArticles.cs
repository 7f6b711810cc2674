/*
 * Yields the article list for the open development kit configurator. It reads the DownloadOrDvd
 * string option from the main page and returns that option's value as one article with quantity 1.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.Helper;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.ArticleActions
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Determines articles depending on the options set by the user.
    /// </summary>
    internal class OpenDevelopmentKitArticles : OpenDevelopmentKitConfiguratorArticleActions
    {
        /// <inheritdoc />
        public override IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
        {
            // Unlike the software controller articles, this yields exactly one tuple every time,
            // whatever Value holds.
            UserSelectionConfiguratorOptionalString versionOption = OpenDevelopmentKitConfiguratorStructureHelper.GetSoftwareOption(model);
            yield return new Tuple<string, int>(versionOption.Value, 1);
        }
    }
}
