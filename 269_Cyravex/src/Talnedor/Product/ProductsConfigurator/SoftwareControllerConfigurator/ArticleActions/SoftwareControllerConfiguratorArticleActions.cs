/*
 * Abstract base for software controller article actions that keeps the meta infos given at
 * construction. Subclasses such as SoftwareControllerArticles use them to reach the product
 * service when they compute articles.
 */
using System;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.ArticleActions
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Base class for <see cref="IArticleAction" /> for the SoftwareControllerConfiguratorArticleActions.
    /// </summary>
    internal abstract class SoftwareControllerConfiguratorArticleActions : IArticleAction
    {
        protected SoftwareControllerConfiguratorArticleActions(ProductsConfiguratorMetaInfos metaInfos)
        {
            ProductsConfiguratorMetaInfos = metaInfos;

        }

        /// <summary>
        /// Set only in the constructor; subclasses read ProductService through it.
        /// </summary>
        protected ProductsConfiguratorMetaInfos ProductsConfiguratorMetaInfos { get; }

        /// <inheritdoc />
        public abstract IEnumerable<Tuple<string, int>> GetArticles(IGraph model);
    }
}
