/*
 * Defines the identification-plant configurator, whose model root is named "IdentPlant". It builds
 * a start page holding one IdentificationType option string and an empty result page under the
 * root composition. It offers no article actions and registers a single triggered action that
 * initializes the start page. The base factory receives only the product service, while the
 * triggered action gets the whole service wrapper together with ModelInitializer.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator.TriggeredActions;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator;

internal class IdentPlantConfiguratorFactory : CommonIdentConfiguratorFactory
{
    public IdentPlantConfiguratorFactory(ServiceWrapper serviceWrapper) : base(serviceWrapper.ProductService)
    {
        // TriggeredActions holds an iterator, so InitializeStartPage is built only when the
        // sequence is enumerated, and again on each enumeration, reading ModelInitializer at that
        // moment.
        TriggeredActions = GetTriggeredActions(serviceWrapper);
    }

    #region Implementation of IConfiguratorFactory

    public override IEnumerable<IArticleAction> ArticleActions { get; } = Enumerable.Empty<IArticleAction>();
    protected override string RootNodeName => "IdentPlant";

    public override IEnumerable<ITriggeredAction> TriggeredActions { get; }

    protected override void CreatePages(IGraph model, UserSelectionConfiguratorComposition root)
    {
        CreateStartPage(model, root);
        CreateResultPage(model, root);
    }

    private void CreateResultPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorCompositionHelper.AddComposition(model, "ResultPage", root);
    }

    private void CreateStartPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        var startPageComposition = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "StartPage", root);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "IdentificationType", startPageComposition, ModelInitializer, false);
    }

    #endregion

    private IEnumerable<ITriggeredAction> GetTriggeredActions(ServiceWrapper serviceWrapper)
    {
        yield return new InitializeStartPage(serviceWrapper, ModelInitializer);
    }
}
