/*
 * Builds the configurator, and CreateRootGraph makes a fresh graph whose root, named after
 * ConfiguratorPrefix, holds the Redundancy, Selectivity and Overview pages. All selection options
 * sit on the Selectivity page. The constructor makes one SitopAccessoryModelInitializer, which is
 * handed to every option and list and to SetSelectivityModules, so list elements are built through
 * it. The same ServiceWrapper goes to each triggered action that needs the device or services.
 * ArticleActions and TriggeredActions are iterators, so each enumeration creates new action
 * objects in a fixed order.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.ArticlesActions;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.TriggeredActions.Visibilities;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core;

internal class SitopAccessoryConfiguratorFactory : IUserSelectionConfiguratorFactory
{
    readonly ServiceWrapper _serviceWrapper;
    public SitopAccessoryConfiguratorFactory(ServiceWrapper serviceWrapper)
    {
        _serviceWrapper = serviceWrapper;
        ModelInitializer = new SitopAccessoryModelInitializer();
    }
    public IEnumerable<IArticleAction> ArticleActions
    {
        get
        {
            yield return new CreateSelectivityModules();
        }
    }

    public IModelInitializer ModelInitializer { get; }

    /// <summary>
    /// Yield order is the sequence the caller receives; for example, SetSelectivityModules comes
    /// after the visibility actions and before RestoreSelectivityModulesCount.
    /// </summary>
    public IEnumerable<ITriggeredAction> TriggeredActions
    {
        get
        {
            yield return new SetSelectivityModulesPageVisibility(_serviceWrapper);
            yield return new RestoreCurrentDistribution(_serviceWrapper);
            yield return new SetSelectivityModuleDefaultValues();
            yield return new SetCurrentDistributionCountVisibility();
            yield return new SetMonitoringVisibility(_serviceWrapper);
            yield return new SetSelectivityModulesVisibility();
            yield return new SetSelectivityModules(_serviceWrapper, ModelInitializer);
            yield return new RestoreSelectivityModulesCount(_serviceWrapper);
            yield return new SetAdviceVisibility();
            yield return new SetAdviceText(_serviceWrapper);
            yield return new DisableSelectivityModulesChooser(_serviceWrapper);
        }
    }

    /// <summary>
    /// The Overview and Redundancy pages get no options here, and the returned composition is
    /// discarded.
    /// </summary>
    void CreateOverviewPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        _ = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Overview", root);
    }

    void CreateRedundancyPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        _ = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Redundancy", root);
    }

    public IGraph CreateRootGraph()
    {
        GraphFactory factory = new();
        IGraph model = factory.CreateGraph();
        model.RaiseAggregatesObjectChanged = true;

        UserSelectionConfiguratorComposition root = UserSelectionConfiguratorCompositionHelper.AddRoot(model, Constants.ConfiguratorPrefix);
        CreateRedundancyPage(model, root);
        CreateSelectivityPage(model, root);
        CreateOverviewPage(model, root);

        return model;
    }

    void CreateSelectivityPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Selectivity", root);
        _ = UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectivityModulesDisable", page, ModelInitializer, false);
        _ = UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "CurrentDistribution", page, ModelInitializer, false);
        // CurrentDistributionCount accepts 0 to 99; the repairer writes the upper bound 99 when it
        // converts old projects.
        _ = UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "CurrentDistributionCount", page, ModelInitializer, Constants.MinCurrentDistributionCount, 99, false);
        _ = UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Monitoring", page, ModelInitializer, false);
        _ = UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Advice", page, ModelInitializer, false);
        // Elements of this list are filled by SitopAccessoryModelInitializer, which accepts only
        // the name SelectivityModules, so renaming it here alone makes element creation throw.
        _ = UserSelectionConfiguratorCompositionHelper.AddList(model, "SelectivityModules", page, ModelInitializer);
    }
}
