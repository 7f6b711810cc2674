/*
 * Hides or shows the values of one article option according to whether each article shares the
 * catalog article's Siplus membership. FilterItems finds that option in the first accessory group
 * by the name ProfinetArticles and hands it to SetBusAdapterVisibility. SetBusAdapterVisibility
 * walks the option's values and sets DefaultVisible on each one. If a hidden value was selected,
 * it passes the first visible value to AccessoryTypeHelper. HasAccessoriesType always returns
 * true, and MapAccessoryMlfbs returns its input unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

internal sealed class BusAdapterAccessoryTypeFilterBase : IAccessoryTypeFilter
{
    /// <summary>
    /// Name of the option whose values are filtered, compared exactly with Option.Name.
    /// </summary>
    private const string ProfinetArticles = "ProfiNetArticles";
    private readonly IProductService _productService;

    public BusAdapterAccessoryTypeFilterBase(IProductService productService)
    {
        _productService = productService;
    }

    public void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb,
                            IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        // Only the first group is searched; with no groups the graph is left unchanged.
        var group = accessoryGroups.FirstOrDefault();
        if (group == null)
        {
            return;
        }

        // The as cast yields null when the matching option is not an ArticleOption, which leads to
        // the same early return as a missing option.
        var profinetOption = accessoryTypeGraph.GetOptionsFromGroup(group)
                                               .FirstOrDefault(p => p.Name == ProfinetArticles) as ArticleOption;

        if (profinetOption == null)
        {
            return;
        }

        SetBusAdapterVisibility(accessoryTypeGraph, catalogMlfb, profinetOption);
    }

    private void SetBusAdapterVisibility(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb,
                                         ArticleOption profinetArticles)
    {
        var isSiplusMlfb = IsSiplus(catalogMlfb);
        var hasReset = false;
        ArticleOptionValue? valueToSelect = null;

        // OfType skips values that are not ArticleOptionValue, and the null check below skips
        // values whose article or Mlfb is null, so their visibility stays as it was.
        foreach (var articleOptionValue in accessoryTypeGraph.GetOptionValues(profinetArticles).OfType<ArticleOptionValue>())
        {
            var mlfbArticle = accessoryTypeGraph.GetArticle(articleOptionValue)?.Mlfb;
            if (mlfbArticle == null)
            {
                continue;
            }

            var isSiplusArticle = IsSiplus(mlfbArticle);

            // A value is visible only when both sides agree: a Siplus catalog article shows only
            // Siplus articles, and a non-Siplus one shows only non-Siplus articles.
            bool isVisible = isSiplusArticle == isSiplusMlfb;
            articleOptionValue.DefaultVisible = isVisible;

            // Keeps the first visible value in graph order as the replacement candidate.
            if (isVisible && valueToSelect == null)
            {
                valueToSelect = articleOptionValue;
            }

            // Marks that a value now hidden is still selected.
            if (!isVisible && articleOptionValue.Selected)
            {
                hasReset = true;
            }
        }

        // reset option if hidden option is selected
        if (hasReset && valueToSelect != null)
        {
            // Runs only when a hidden value was selected and at least one value stayed visible; if
            // every value was hidden, the selection is left as it is.
            AccessoryTypeHelper.SelectArticleOptionValue(
                accessoryTypeGraph, profinetArticles, valueToSelect, SelectionState.Deselect);
        }
    }

    private bool IsSiplus(string mlfb)
    {
        // Membership is looked up through the product service by the literal group name "Siplus",
        // once for the catalog article and once per option value.
        return _productService.IsMemberOfArticleGroup(mlfb, "Siplus");
    }

    /// <summary>
    /// Always true, so this filter never rules out the accessory type.
    /// </summary>
    public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
    {
        return true;
    }

    /// <summary>
    /// Returns the accessory list unchanged.
    /// </summary>
    public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs,
                                                 Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        return accessoryMlfbs;
    }
}
