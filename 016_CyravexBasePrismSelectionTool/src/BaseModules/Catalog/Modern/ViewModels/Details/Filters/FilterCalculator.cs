/*
 * Decides which catalog items satisfy the user's chosen filter options. The options are grouped by
 * their SelectionOption once, at construction. Each item's article number is then checked group by
 * group against the property value the product service returns for that option's table column. An
 * item passes only if every group matches. Boolean groups match when any chosen value equals the
 * property text, list groups look at their first value only, and options of any other kind never
 * reject an item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

/// <summary>
/// Calculates the filter result.
/// </summary>
public class FilterCalculator
{
    private readonly List<IGrouping<SelectionOption, OptionWithValue>> _grouped;
    private readonly IProductService _productService;

    /// <summary>
    ///  Initializes a new instance of the <see cref="FilterCalculator"/> class.
    /// </summary>
    /// <param name="productService">Product service.</param>
    /// <param name="filterOptions">The SelectionOptions the user selected.</param>
    public FilterCalculator(IProductService productService, IEnumerable<OptionWithValue> filterOptions)
    {
        _productService = productService;
        // GroupBy keeps the order in which options first appear, and every group holds at least
        // one value.
        _grouped = filterOptions.GroupBy(x => x.Option).ToList();
    }

    /// <summary>
    /// Calculates the catalog items that match the selected filter options.
    /// </summary>
    public IEnumerable<ICatalogItem> CalculateFilterItems(IEnumerable<CatalogFilterItem> allItems)
    {
        // MatchesFilters runs per item while the result is enumerated, so each enumeration queries
        // the product service again.
        return allItems
            .Where(it => MatchesFilters(it.TargetCatalogItem.Mlfb))
            .Select(it => it.TargetCatalogItem);
    }

    public bool MatchesFilters(string mlfb)
    {
        foreach (IGrouping<SelectionOption, OptionWithValue> entry in _grouped)
        {
            SelectionOption filterOption = entry.Key;
            string columnName = filterOption.TableColumn;
            // One property lookup is made per option group, and the first group that fails stops
            // the loop.
            var actualValue = _productService.GetPropertyValueById(mlfb, columnName);

            if (!IsMatch(filterOption, entry, actualValue))
            {
                return false;
            }
        }

        return true;
    }

    private static bool DoesNotMatchBooleanOptionValue(OptionWithValue filterOption, ValueWithUnit actualValue)
    {
        return filterOption.Value != actualValue.AsString();
    }

    private static bool DoesNotMatchListOptionValue(OptionWithValue optionWithValue, ValueWithUnit actualValue)
    {
        // A list entry with no value, or no entry at all, counts as matching.
        if (optionWithValue?.Value is not { } filterValue)
        {
            return false;
        }

        var filterOption = (ListOption)optionWithValue.Option;

        // For numeric units with a "BiggerOrEqual" condition, a missing actual value passes this
        // check only with filter "0", and a present value only with a filter other than "0".
        if (actualValue.Unit.IsNumberUnit() && filterOption.ValueCondition == "BiggerOrEqual")
        {
            if (actualValue.IsNull != filterValue.Equals("0"))
            {
                return true;
            }

            // The filter text is read in the actual value's unit. For example, filter "10" against
            // an actual 12 gives 12 < 10, which is false, so the item matches.
            var filter = filterValue.As(actualValue.Unit);
            return actualValue < filter;
        }

        return actualValue.AsString() != filterValue;
    }

    private static bool IsMatch(SelectionOption filterOption, IEnumerable<OptionWithValue> filterOptionGroup, ValueWithUnit actualValue)
    {
        if (filterOption is BooleanOption)
        {
            // The item is rejected only when no chosen boolean value equals the property text.
            if (filterOptionGroup.All(v => DoesNotMatchBooleanOptionValue(v, actualValue)))
            {
                return false;
            }
        }
        else if (filterOption is ListOption)
        {
            if (DoesNotMatchListOptionValue(filterOptionGroup.FirstOrDefault(), actualValue))
            {
                return false;
            }
        }

        return true;
    }
}
