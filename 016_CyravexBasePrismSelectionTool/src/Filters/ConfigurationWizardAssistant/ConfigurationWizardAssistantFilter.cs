/*
 * Matches configuration-wizard selections against the assistant properties stored on
 * product-definition groups. Each selection option is resolved to an assistant option by its
 * AssistantValueKey, falling back to SelectionTypeId when that key is empty.
 * GetDeviceTypesByFilterItems keeps the product-type groups for which every selection passes,
 * sorted by parent group and then by group. A selection passes by exact name for single lists, by
 * membership in a comma-separated value for multi-selection lists, or by a numeric comparison
 * whose operator comes from the assistant option. Both public entry points accept only a
 * product-definition graph and throw InvalidCastException otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.XGraph;
using OptionTypes = Cyravex.Business.ProductDefinition.Model.OptionTypes;

namespace Cyravex.Base.Prism.SelectionTool.Filters.ConfigurationWizardAssistant;

public class ConfigurationWizardAssistantFilter : IConfigurationWizardAssistantFilter
{
    /// <summary>
    /// Keys are the selection options themselves; an option seen twice keeps its first lookup, and
    /// each value is whatever GetAssistantOption returns for the resolved key.
    /// </summary>
    public Dictionary<SelectionOption, IBusinessObject> GetActiveOptionToFilterItemMap(IXGraph graph,
        IEnumerable<SelectionOption> filterSettings)
    {
        if (graph is not IProductDefinitionGraph productDefinitionGraph)
        {
            throw new InvalidCastException("IXGraph could not be cast to IProductDefinitionGraph");
        }

        return GetFilterSettingToOptionMap(filterSettings, productDefinitionGraph);
    }

    private static CompareOperators GetCompareOperator(OptionNumber assistantOption)
    {
        // Equal is kept when the CompareOperator property is missing or not a string; a string
        // that fails to parse makes TryParse write the enum's default value into result instead.
        CompareOperators result = CompareOperators.Equal;
        if (assistantOption.GetProperty("CompareOperator") is string text)
        {
            Enum.TryParse<CompareOperators>(text, out result);
        }

        return result;
    }

    public IEnumerable<IBusinessObject> GetDeviceTypesByFilterItems(IXGraph graph,
        IEnumerable<SelectionOption> filterSettings)
    {
        if (graph is not IProductDefinitionGraph productDefinitionGraph)
        {
            throw new InvalidCastException("IXGraph could not be cast to IProductDefinitionGraph");
        }

        Dictionary<string, Option> keyToOptionMapForFilterSettings =
            GetKeyToOptionMapForFilterSettings(filterSettings, productDefinitionGraph);
        // Sorting by the parent group's Sorting first and the group's own Sorting second lists
        // groups block by block; ToList runs the filter once, so later enumerations do not repeat
        // it.
        return GetFilteredGroups(productDefinitionGraph, filterSettings, keyToOptionMapForFilterSettings)
            .OrderBy(delegate (Group group) { return productDefinitionGraph.GetParentGroup(group).Sorting; })
            .ThenBy((Group group) => group.Sorting)
            .ToList();
    }

    private static IEnumerable<Group> GetFilteredGroups(IProductDefinitionGraph productDefinitionGraph,
        IEnumerable<SelectionOption> filterSettings, IDictionary<string, Option> assistantKeysToOptions)
    {
        // Only groups flagged ProductType are checked; with no filter settings All is true, so
        // every product-type group is returned.
        return from @group in productDefinitionGraph.GetInputElements<Group>()
            where @group.ProductType
            where GroupSatisfiesFilterSettings(@group, filterSettings, assistantKeysToOptions)
            select @group;
    }

    private static Dictionary<SelectionOption, IBusinessObject> GetFilterSettingToOptionMap(
        IEnumerable<SelectionOption> filterSettings,
        IProductDefinitionGraph productDefinitionGraph)
    {
        Dictionary<SelectionOption, IBusinessObject> dictionary = new Dictionary<SelectionOption, IBusinessObject>();
        foreach (SelectionOption item in filterSettings)
        {
            string text = (item.GetProperty("AssistantValueKey") as string);
            string assistantValueKey = (string.IsNullOrEmpty(text)
                ? (item.GetProperty("SelectionTypeId") as string)
                : text);
            Option assistantOption =
                IpcAssistantPropertiesHelper.GetAssistantOption(productDefinitionGraph, assistantValueKey);
            if (!dictionary.ContainsKey(item))
            {
                dictionary.Add(item, assistantOption);
            }
        }

        return dictionary;
    }

    private static Dictionary<string, Option> GetKeyToOptionMapForFilterSettings(
        IEnumerable<SelectionOption> filterSettings,
        IProductDefinitionGraph productDefinitionGraph)
    {
        // Same key rule as GetFilterSettingToOptionMap, but the map is keyed by the key string, so
        // several settings sharing one key share the first resolved option.
        var enumerable = filterSettings.Select(delegate (SelectionOption so)
        {
            string text = so.GetProperty("AssistantValueKey") as string;
            return string.IsNullOrEmpty(text) ? so.GetProperty("SelectionTypeId") as string : text;
        });
        Dictionary<string, Option> dictionary = new Dictionary<string, Option>();
        foreach (var item in enumerable)
        {
            var key = item;
            Option assistantOption = IpcAssistantPropertiesHelper.GetAssistantOption(productDefinitionGraph, item);
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, assistantOption);
            }
        }

        return dictionary;
    }

    private static bool GroupOptionSatisfiesFilterSettingForList(SelectionOption filterItem,
        string groupAssistantProperty, bool isMultiList)
    {
        if (isMultiList)
        {
            return GroupOptionSatisfiesFilterSettingForMultiList(filterItem, groupAssistantProperty);
        }

        // Single-selection lists need an exact, case-sensitive match between the selected option
        // name and the group's stored value.
        return filterItem.Name == groupAssistantProperty;
    }

    private static bool GroupOptionSatisfiesFilterSettingForMultiList(SelectionOption filterItem,
        string groupAssistantProperty)
    {
        if (string.IsNullOrEmpty(groupAssistantProperty))
        {
            return false;
        }

        // The stored value is split on commas without trimming: "A,B" matches a selection named
        // "B", while "A, B" yields " B" and does not.
        return groupAssistantProperty.Split(',').Contains(filterItem.Name);
    }

    private static bool GroupOptionSatisfiesFilterSettingForNumber(SpinnerOption? filterItem,
        OptionNumber? assistantOption,
        string groupAssistantProperty)
    {
        if (filterItem == null)
        {
            throw new ArgumentNullException("filterItem", "Invalid selection option parameter");
        }

        if (assistantOption == null)
        {
            throw new ArgumentNullException(nameof(assistantOption), "Invalid usage - option is not an option number instance");
        }

        // A selected or stored value that is not a number does not exclude the group, so such
        // groups pass.
        if (!double.TryParse(filterItem.Value, out double selectedValue))
        {
            return true;
        }

        if (!double.TryParse(groupAssistantProperty, out double groupValue))
        {
            return true;
        }

        // The selected value is the left operand: with LessThanOrEqual, a selection of 4 against a
        // group value of 8 passes because 4 <= 8; Equal accepts a difference below 0.001, so
        // 2.0005 equals 2.
        switch (GetCompareOperator(assistantOption))
        {
            case CompareOperators.Equal:
                return Math.Abs(selectedValue - groupValue) < 0.001;
            case CompareOperators.LessThanOrEqual:
                return selectedValue <= groupValue;
            case CompareOperators.LessThan:
                return selectedValue < groupValue;
            case CompareOperators.GreaterThanOrEqual:
                return selectedValue >= groupValue;
            case CompareOperators.GreaterThan:
                return selectedValue > groupValue;
            default:
                throw new ArgumentException("Invalid comparison operator for assistant option");
        }
    }

    private static bool GroupSatisfiesFilterSettings(Group group, IEnumerable<SelectionOption> filterSettings,
        IDictionary<string, Option> assistantKeysToOptions)
    {
        return filterSettings.All(
            (SelectionOption filterItem) =>
                GroupSatisfiesSingleFilterSetting(group, filterItem, assistantKeysToOptions));
    }

    private static bool GroupSatisfiesSingleFilterSetting(Group group, SelectionOption filterItem,
        IDictionary<string, Option> assistantKeysToOptions)
    {
        // Only AssistantValueKey is read here; when it is set, GetKeyToOptionMapForFilterSettings
        // used that same key, so the lookup below finds it. Settings without it place no
        // restriction.
        string? key = filterItem.GetProperty("AssistantValueKey") as string;
        if (string.IsNullOrEmpty(key))
        {
            return true;
        }

        Option option = assistantKeysToOptions[key];
        // Performance options never narrow the group list.
        if (IpcAssistantPropertiesHelper.IsPerformanceOption(option))
        {
            return true;
        }

        string ipcAssistantPropertyValue = IpcAssistantPropertiesHelper.GetIpcAssistantPropertyValue(group, key);
        // A group lacking the property fails any setting that reaches this point.
        if (string.IsNullOrEmpty(ipcAssistantPropertyValue))
        {
            return false;
        }

        bool isMultiList = option is OptionList { SelectionMode: SelectionModes.Multiple };
        if (option.OptionType == OptionTypes.List)
        {
            return GroupOptionSatisfiesFilterSettingForList(filterItem, ipcAssistantPropertyValue, isMultiList);
        }

        // Options that are neither lists nor numbers pass; numbers are compared through the
        // spinner value and the option's operator, which throws if either cast gives null.
        return option.OptionType != OptionTypes.Number || GroupOptionSatisfiesFilterSettingForNumber(
            filterItem as SpinnerOption, option as OptionNumber, ipcAssistantPropertyValue);
    }
}
