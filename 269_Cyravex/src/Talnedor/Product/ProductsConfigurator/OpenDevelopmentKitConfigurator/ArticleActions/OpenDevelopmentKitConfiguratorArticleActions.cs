using System;
using Cyravex.Graph;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.ArticleActions
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Base class for <see cref="IArticleAction" /> for the OpenDevelopmentKitConfiguratorArticleActions.
    /// </summary>
    internal abstract class OpenDevelopmentKitConfiguratorArticleActions : IArticleAction
    {
        /// <inheritdoc />
        public abstract IEnumerable<Tuple<string, int>> GetArticles(IGraph model);
    }
}
