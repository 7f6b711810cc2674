/*
 * String keys for product filter settings, in three families: selection, range and pure-text
 * filters. Each family has a criteria count key and a criteria id key. Range filters add min and
 * max values with their user unit ids. Some constant names differ from their string values, for
 * example SelectionFilterCriteriaCount holds SelectFilterCriteriaCount, so always use the constant
 * rather than its name.
 */
namespace Shared.Common.Infrastructure.Commons;

public static class GraphKeysForProductFilters
{
    public const string SelectionFilterCriteriaCount = "SelectFilterCriteriaCount";
    public const string SelectionFilterCriteriaId = "SelectFilterCriteriaId";
    public const string SelectionFilterSelectedItemCount = "SelectFilterSelectionsCount";
    public const string SelectionFilterSelectedItem = "SelectFilterSelection";

    public const string RangeFilterCriteriaCount = "RangeFilterCriteriaCount";
    public const string RangeFilterCriteriaId = "RangeFilterCriteriaId";
    public const string RangeFilterMinValue = "RangeFilterMinValue";
    public const string RangeFilterMaxValue = "RangeFilterMaxValue";
    public const string RangeFilterMinValueUserUnitId = "RangeFilterMinValueUserUnitId";
    public const string RangeFilterMaxValueUserUnitId = "RangeFilterMaxValueUserUnitId";

    public const string PureTextFilterCriteriaCount = "PureTextFilterCriteriaCount";
    public const string PureTextFilterCriteriaId = "PureTextFilterCriteriaId";
    public const string PureTextFilterTextValue = "PureTextFilterTextValue";
}
