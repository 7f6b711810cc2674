/*
 * Builds the option model behind the software controller configurator and the actions that work on
 * it. CreateRootGraph makes a new graph, adds a root composition with a single "MainPage" page,
 * and fills that page with string, bool and int options. The constructor gathers the triggered
 * actions and the article action, each built from the same meta infos. The option names given here
 * are the keys that the triggered actions list in their Triggers, so a rename must be made on both
 * sides.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.ArticleActions;
using Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator.TriggeredActions;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.SoftwareControllerConfigurator
{
    public class SoftwareControllerConfiguratorFactory : ProductsConfiguratorFactory
    {
        #region constructors

        public SoftwareControllerConfiguratorFactory(ProductsConfiguratorMetaInfos metaInfos)
            : base(metaInfos)
        {
            // Both properties hold the sequences returned by iterator methods, not lists. Each
            // enumeration runs the iterator again and creates fresh action objects.
            TriggeredActions = GetTriggeredActions(ProductsConfiguratorMetaInfos);
            ArticleActions = GetArticleActions(ProductsConfiguratorMetaInfos);
        }

        #endregion

        #region methods

        /// <summary>
        /// Adds the page under the given root and registers every option on it, passing this
        /// factory to each helper call. The option names are plain strings. For example,
        /// "AssociateWithIpc", "Type" and "DeliveryType" are matched by the triggered actions, so
        /// the spelling must stay in step with them.
        /// </summary>
        private void CreateMainPage(IGraph model, UserSelectionConfiguratorComposition root)
        {
            UserSelectionConfiguratorComposition page =
                UserSelectionConfiguratorCompositionHelper.AddComposition(model, "MainPage", root);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Type", page, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DeliveryType", page, this);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "OpcUaMlfb", page, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ProDiag", page, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ProDiagMlfb", page, this);
            // Both counts get 0 and 9999 as their last two arguments, unlike the string and bool
            // options, which take none.
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "NumberTags", page, this, 0, 9999);
            UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "ProDiagCount", page, this, 0, 9999);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "SafeKinematics", page, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SafeKinematicsVersion", page, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SafeKinematicsMlfb", page, this);

            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "OpcUa", page, this);

            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "AssociateWithIpc", page, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ExistingIpc", page, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CompatibleIpc", page, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "IsIpcConfigurationValid", page, this);

            UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InformationDisclaimer", page, this);
            UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "NewIpc", page, this);
        }

        #endregion

        #region properties

        public override IEnumerable<IArticleAction> ArticleActions { get; }

        public override IEnumerable<ITriggeredAction> TriggeredActions { get; }

        #endregion

        #region overrides / defaults

        /// <summary>
        /// A new graph is created on every call, so callers get separate models that share no
        /// option state.
        /// </summary>
        public override IGraph CreateRootGraph()
        {
            IGraph model = new GraphFactory().CreateGraph();

            // The flag is set before the root and the page are added, so it is already in effect
            // while those nodes are created.
            model.RaiseAggregatesObjectChanged = true;

            UserSelectionConfiguratorComposition root =
                UserSelectionConfiguratorCompositionHelper.AddRoot(model, "SoftwareControllerConfigurator");

            CreateMainPage(model, root);

            return model;
        }

        /// <summary>
        /// Yields a single article action.
        /// </summary>
        private static IEnumerable<IArticleAction> GetArticleActions(ProductsConfiguratorMetaInfos metaInfos)
        {
            yield return new SoftwareControllerArticles(metaInfos);
        }

        /// <summary>
        /// Yields the actions in this order, with InitializeMainPage first, and builds each one
        /// only when the sequence reaches it.
        /// </summary>
        private static IEnumerable<ITriggeredAction> GetTriggeredActions(ProductsConfiguratorMetaInfos metaInfos)
        {
            yield return new InitializeMainPage(metaInfos);
            yield return new AssociateWithIpcChanged(metaInfos);

            yield return new SafeKinematicsChanged(metaInfos);
            yield return new OpcUaChanged(metaInfos);
            yield return new ProDiagChanged(metaInfos);

            yield return new IsIpcConfigurationValidVisibility(metaInfos);
            yield return new NewIpcChanged(metaInfos);
            yield return new CompatibleIpcsChanged(metaInfos);
            yield return new ExistingIpcChanged(metaInfos);
            yield return new IpcConnectionVisibility(metaInfos);
        }

        #endregion
    }
}
