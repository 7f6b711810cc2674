/*
 * Rebuilds a power-failure-bridging unit list in the model from UPS articles whenever the
 * "PsuAssistant" option triggers it. Execute asks the subclass for the articles of the current
 * device in the global solution graph and reports whether there are any. It then resizes the list
 * option chosen by the subclass to one element per article. Each article's count, article number,
 * sub user selection and accessories are copied onto the element at the same index. Accessories
 * are grouped by article number into nested list elements. Subclasses can override
 * SetUnitsProperties or SetProperties to add per-unit settings such as editability.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerFailureBridging;

[SuppressMessage("ReSharper", "MultipleOrderBySelector")]
internal abstract class RestorePowerFailureBridgingBase : TriggeredAction
{
    /// <summary>
    /// Passed to the list helper each time a list option is resized.
    /// </summary>
    private readonly IModelInitializer _modelInitializer;

    protected RestorePowerFailureBridgingBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper)
    {
        _modelInitializer = modelInitializer;
    }

    public override IEnumerable<string> Triggers
    {
        get { yield return "PsuAssistant"; }
    }

    /// <summary>
    /// Resizes the list to articlesCount elements, then returns its children in their stored order,
    /// so element i lines up with article i.
    /// </summary>
    private IEnumerable<UserSelectionConfiguratorListElement> CreateElements(IGraph model, UserSelectionConfiguratorList unitsOption, int articlesCount)
    {
        UserSelectionConfiguratorListHelper.UpdateCount(model, unitsOption, articlesCount, _modelInitializer);
        return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, unitsOption);
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        // ToList runs the lazy article query once, so Any, Count and indexing below all see the
        // same articles without querying the graph again.
        List<IUpsArticle> upsArticles = GetUpsArticles(ServiceWrapper.GlobalSolutionGraph, ServiceWrapper.CurrentDevice).ToList();
        SetUpsRequestedOption(upsArticles.Any(), model);

        UserSelectionConfiguratorList unitsOption = GetUnitsOption(model);
        // The list is sized from upsArticles.Count, which lets SetUnitsProperties pair units and
        // articles by index; with no articles, no unit properties are set.
        List<UserSelectionConfiguratorListElement> newUnits = CreateElements(model, unitsOption, upsArticles.Count).ToList();
        SetUnitsProperties(model, newUnits, upsArticles);
    }

    protected abstract UserSelectionConfiguratorList GetUnitsOption(IGraph model);

    protected abstract IEnumerable<IUpsArticle> GetUpsArticles(ISolutionGraph solutionGraph, Device device);

    /// <summary>
    /// The default does nothing; a subclass with a "UPS requested" option overrides it.
    /// </summary>
    protected virtual void SetUpsRequestedOption(bool isRequested, IGraph model) { }

    private IEnumerable<IUpsArticle> GetAccessories(Article parent, ISolutionGraph solutionGraph)
    {
        // Direct sub-articles are grouped by Mlfb. For example, three sub-articles A and one B
        // give two accessories: A with Count 3 and B with Count 1.
        IEnumerable<IGrouping<string, Article>> accessories = parent.GetSubArticlesDirect<Article>(solutionGraph).GroupBy(article => article.Mlfb);

        foreach (var accessory in accessories)
        {
            IUpsArticle upsAccessory = new UpsArticle
                                       {
                                           ArticleNumber = accessory.Key,
                                           Count = accessory.Count()
                                       };

            // The grouping runs lazily, again on each enumeration of the returned sequence.
            yield return upsAccessory;
        }
    }

    private string GetSubUserSelection(Article article)
    {
        // Null when the property is missing, in which case SetSubUserSelection leaves the option
        // untouched.
        return article.GetProperty("UserSelections")?.ToString();
    }

    /// <summary>
    /// Every top-level article becomes its own unit with Count 1, even when two articles share an
    /// Mlfb; only accessories are grouped.
    /// </summary>
    protected IEnumerable<IUpsArticle> GetUpsArticles(IEnumerable<Article> articles, ISolutionGraph solutionGraph)
    {
        foreach (Article article in articles)
        {
            var upsArticle = new UpsArticle
                                     {
                                         ArticleNumber = article.Mlfb,
                                         Count = 1,
                                         SubUserSelection = GetSubUserSelection(article)
                                     };

            IEnumerable<IUpsArticle> accessories = GetAccessories(article, solutionGraph);
            // The accessories stay a lazy sequence and are first enumerated in SetAccessories.
            upsArticle.Accessories = accessories;

            yield return upsArticle;
        }
    }

    private void SetAccessories(IGraph model, UserSelectionConfiguratorListElement unit, IUpsArticle upsArticle)
    {
        List<IUpsArticle> accessories = upsArticle.Accessories.ToList();
        // When there are no accessories, the accessory list option is left as it is rather than
        // resized.
        if (!accessories.Any())
        {
            return;
        }

        UserSelectionConfiguratorList unitsAccessoriesOption = StructureHelper.GetUpsAccessoriesOption(model, unit);
        UserSelectionConfiguratorListHelper.UpdateCount(model, unitsAccessoriesOption, accessories.Count, _modelInitializer);

        List<UserSelectionConfiguratorListElement> accessoriesUnits = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, unitsAccessoriesOption).ToList();
        // Accessory elements go through the overridable SetProperties, so they get the same count,
        // number and sub-selection handling as units.
        for (var i = 0; i < accessoriesUnits.Count; i++)
        {
            SetProperties(model, accessoriesUnits[i], accessories[i]);
        }
    }

    private void SetArticleCount(IGraph model, UserSelectionConfiguratorListElement unit, IUpsArticle upsArticle)
    {
        UserSelectionConfiguratorOptionalInt articleCountOption = StructureHelper.GetUpsArticleCountOption(model, unit);
        articleCountOption.Value = upsArticle.Count;
    }

    private void SetArticleNumber(IGraph model, UserSelectionConfiguratorListElement unit, IUpsArticle upsArticle)
    {
        UserSelectionConfiguratorOptionalString articleNumberOption = StructureHelper.GetUpsArticleNumberOption(model, unit);
        articleNumberOption.Value = upsArticle.ArticleNumber;
    }

    protected virtual void SetProperties(IGraph model, UserSelectionConfiguratorListElement unit, IUpsArticle upsArticle)
    {
        SetArticleCount(model, unit, upsArticle);
        SetArticleNumber(model, unit, upsArticle);
        SetSubUserSelection(model, unit, upsArticle);
        SetAccessories(model, unit, upsArticle);
    }

    private void SetSubUserSelection(IGraph model, UserSelectionConfiguratorListElement unit, IUpsArticle upsArticle)
    {
        // A null or empty sub selection keeps whatever value the option already holds.
        if (string.IsNullOrEmpty(upsArticle.SubUserSelection))
        {
            return;
        }

        UserSelectionConfiguratorOptionalString upsSubUserSelectionOption = StructureHelper.GetUpsSubUserSelectionOption(model, unit);
        upsSubUserSelectionOption.Value = upsArticle.SubUserSelection;
    }

    protected virtual void SetUnitsProperties(IGraph model, IList<UserSelectionConfiguratorListElement> newUnits, IList<IUpsArticle> articles)
    {
        // The loop follows newUnits, so articles must hold at least as many entries; Execute
        // ensures this by sizing the list from the article count.
        for (var i = 0; i < newUnits.Count; i++)
        {
            SetProperties(model, newUnits[i], articles[i]);
        }
    }

    /// <summary>
    /// Helper that lets subclasses mark a unit's article as editable or fixed.
    /// </summary>
    protected void SetEditable(IGraph model, UserSelectionConfiguratorListElement unit, bool isEditable)
    {
        UserSelectionConfiguratorOptionalBool option = StructureHelper.GetUpsArticleIsEditableOption(model, unit);
        option.Value = isEditable;
    }
}
