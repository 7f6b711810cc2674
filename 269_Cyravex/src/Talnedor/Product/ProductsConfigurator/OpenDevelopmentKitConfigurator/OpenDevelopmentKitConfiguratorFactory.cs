/*
 * Builds the open development kit configurator: a graph with a root composition, one main page and
 * one string option, plus the actions that work on it. InitializeMainPage is triggered under the
 * root's name and fills the option's choices. OpenDevelopmentKitArticles then turns the chosen
 * value into an article. Page and option names are plain strings shared with the structure helper
 * and the view model, so they must stay in step.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.ArticleActions;
using Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator.TriggeredActions;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.OpenDevelopmentKitConfigurator
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Implements the factory methods to create the <see cref="OpenDevelopmentKitConfigurator" />.
    /// </summary>
    public class OpenDevelopmentKitConfiguratorFactory : ProductsConfiguratorFactory
    {
        /// <summary>
        /// Creates a new instance of the <see cref="OpenDevelopmentKitConfiguratorFactory"/> class.
        /// </summary>
        public OpenDevelopmentKitConfiguratorFactory(ProductsConfiguratorMetaInfos metaInfos) : base(metaInfos)
        {
            // Both properties hold iterators, so each enumeration runs the method again and
            // creates new action objects.
            TriggeredActions = GetTriggeredActions(ProductsConfiguratorMetaInfos);
            ArticleActions = GetArticleActions();
        }
        private void CreateMainPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition mainPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "MainPage", root);
            // DownloadOrDvd is the option that GetSoftwareOption reads back and MainPageViewModel
            // binds.
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DownloadOrDvd", mainPage, this, false);
        }

        /// <inheritdoc />
        public override IEnumerable<IArticleAction> ArticleActions { get; }

        /// <inheritdoc />
        public override IEnumerable<ITriggeredAction> TriggeredActions { get; }

        /// <inheritdoc />
        public override IGraph CreateRootGraph()
        {
            IGraph model = new GraphFactory().CreateGraph();
            model.RaiseAggregatesObjectChanged = true;
            // The root name OpenDevelopmentKitConfigurator is also the trigger that
            // InitializeMainPage listens for.
            UserSelectionConfiguratorComposition root = UserSelectionConfiguratorCompositionHelper.AddRoot(model, "OpenDevelopmentKitConfigurator");
            // The main page is created as a child of the root, so the root must exist first.
            CreateMainPage(model, root);
            return model;
        }

        #region private

        private IEnumerable<IArticleAction> GetArticleActions()
        {
            yield return new OpenDevelopmentKitArticles();
        }

        private IEnumerable<ITriggeredAction> GetTriggeredActions(ProductsConfiguratorMetaInfos metaInfos)
        {
            yield return new InitializeMainPage(metaInfos);
        }

        #endregion
    }
}
