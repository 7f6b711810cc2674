// AccessoryTypeHelper, SelectionState: selecting values of an accessory-type graph's options and hiding SIPLUS
// accessories that the device's temperature range rules out (missing from the first commit; written from the
// accessory-type filters beside it).
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Business.SelectionTool.Services;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

/// <summary>What happens to the other values of an option when one of them is selected.</summary>
internal enum SelectionState
{
    /// <summary>The other values are deselected.</summary>
    Deselect
}

internal static class AccessoryTypeHelper
{
    /// <summary>Selects one value of a list option; the list's other values are deselected.</summary>
    public static void SelectListValue(IProductDefinitionGraph graph, OptionList option, OptionListValue value)
    {
        foreach (var listValue in graph.GetOptionListValuesFromOption(option))
        {
            var selected = ReferenceEquals(listValue, value);
            listValue.Selected = selected;
            listValue.UserSelected = selected;
        }
    }

    /// <summary>Sets how many of an article value are chosen; a count of 0 deselects it.</summary>
    public static void SelectArticleOptionValue(IProductDefinitionGraph graph, ArticleOption option, OptionValue value, int count = 1)
    {
        if (value is ArticleOptionValue articleValue) articleValue.Count = count;
        value.Selected = count > 0;
        value.UserSelected = count > 0;
    }

    /// <summary>Selects one article value (once, unless it already has a count) and deselects the option's others.</summary>
    public static void SelectArticleOptionValue(IProductDefinitionGraph graph, ArticleOption option, OptionValue value, SelectionState others)
    {
        foreach (var other in graph.GetOptionValues(option).OfType<ArticleOptionValue>().Where(other => !ReferenceEquals(other, value)))
        {
            SelectArticleOptionValue(graph, option, other, 0);
        }

        SelectArticleOptionValue(graph, option, value, value is ArticleOptionValue { Count: > 1 } chosen ? chosen.Count : 1);
    }

    /// <summary>
    /// Hides the values of a SIPLUS accessory option whose article does not fit the device's temperature range; a hidden
    /// value that was chosen is deselected.
    /// </summary>
    public static void FilterSiplusAccessoryByTemperature(IProductDefinitionGraph graph, IProductService productService, Device device, ArticleOption option)
    {
        foreach (var value in graph.GetOptionValues(option).OfType<ArticleOptionValue>())
        {
            var mlfb = graph.GetArticle(value)?.Mlfb;
            if (mlfb == null) continue;

            var fits = CalculationHelper.CheckArticleTemperature(mlfb, device, productService);
            value.DefaultVisible = fits;
            if (!fits && value.Selected) SelectArticleOptionValue(graph, option, value, 0);
        }
    }
}
