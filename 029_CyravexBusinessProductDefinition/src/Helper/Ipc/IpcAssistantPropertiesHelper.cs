/*
 * Builds and resolves dot-separated keys for options under the top-level group named "Assistant"
 * in a product definition graph, lists the selectable values of options, reads group properties
 * with a fallback key, and maps option types to assistant option types. Keys come from
 * GenerateIpcOptionKey, which joins a fixed prefix with group names stripped of whitespace.
 * GetAssistantOption reads such a key with an option name appended and matches its parts against
 * the same stripped names. GetIpcAssistantPropertyValue tries a full key first and then its first
 * three parts.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Group = Cyravex.Business.ProductDefinition.Model.Structure.Group;

namespace Cyravex.Business.ProductDefinition.Helper.Ipc;

public static class IpcAssistantPropertiesHelper
{

    #region Assistant Groups Helper
    public struct PropertyNames
    {
        public const string AssistantValueKey = "AssistantValueKey";
    }

    public static List<string> AvailableChoicesForAssistantOption(Option option, IProductDefinitionGraph productDefinitionGraph)
    {
        // ToList creates a new list, so ChoicesForListOption can insert into it without touching
        // the graph's values.
        var res = ChoicesForOption(option, productDefinitionGraph);
        return res.ToList();
    }

    public static List<string> ChoicesForListOption(Option groupOption, IProductDefinitionGraph productDefinitionGraph, bool isMultiSelection)
    {
        var choices = AvailableChoicesForAssistantOption(groupOption, productDefinitionGraph);
        // Single-selection lists get a leading empty entry so nothing needs to be chosen, e.g.
        // ["A", "B"] becomes ["", "A", "B"]; multi-selection lists are returned unchanged.
        if(!isMultiSelection)
            choices.Insert(0, string.Empty);
        return choices;
    }

    /// <summary>
    /// Representation of option values in a modal select box
    /// </summary>
    private static IEnumerable<string> ChoicesForOption(Option option, IProductDefinitionGraph productDefinitionGraph)
    {
        // An OptionList yields the names of its values from the graph, an OptionNumber yields its
        // current value as the only choice, and any other option type throws.
        if (option is OptionList)
        {
            return productDefinitionGraph.GetOptionListValuesFromOption(option as OptionList).Select(olv => olv.Name);
        }
        if (option is OptionNumber)
        {
            return new List<string>() {option.Value.StringValue};
        }

        throw new NotImplementedException("Need more option types");
    }

    public static string CompressedName(string originalString)
    {
        // Removes every run of whitespace, e.g. "Power Supply Unit" becomes "PowerSupplyUnit", so
        // names that differ only in spacing produce the same key part.
        return Regex.Replace(originalString, @"\s+", "");
    }

    /// <summary>
    /// Returns the Ipc Key for any of the Assistant properties.
    /// </summary>
    public static string GenerateIpcOptionKey(string categoryGroupName, string subGroupName)
    {
        var compressedCategoryGroupName = CompressedName(categoryGroupName);
        var compressedSubGroupName = CompressedName(subGroupName);

        // Example: ("Basic Data", "Power Unit") gives
        // "AssistantDefinitionPrefix.BasicData.PowerUnit"; the first part is never compared when
        // the key is read back.
        return $"AssistantDefinitionPrefix.{compressedCategoryGroupName}.{compressedSubGroupName}";
    }

    public static Group GetAssistantGroup(IProductDefinitionGraph productDefinitionGraph)
    {
        // First throws InvalidOperationException if no direct child of the product definition is
        // named exactly "Assistant".
        return productDefinitionGraph.GetGroupsFromParent(productDefinitionGraph.GetProductDefinition())
            .First(group => group.Name == "Assistant");
    }

    public static IEnumerable<Group> GetAssistantGroups(IProductDefinitionGraph productDefinitionGraph)
    {
        var assistantGroup = GetAssistantGroup(productDefinitionGraph);
        // Only the direct children of the Assistant group are returned, in ascending Sorting
        // order.
        return productDefinitionGraph.GetGroupsFromParent(assistantGroup).OrderBy(group => group.Sorting);
    }

    public static Option GetAssistantOption(this IProductDefinitionGraph productDefinitionGraph, string key)
    {
        // Part 1 must match the parent group, part 2 the group and part 3 the option; a key with
        // fewer than four parts throws IndexOutOfRangeException, and a missing group or option
        // makes First throw.
        var keyPathComponents = key.Split('.');
        var group = productDefinitionGraph.GetInputElements<Group>()
            .First(group =>
                CompressedName(group.Name) == keyPathComponents[2] &&
                CompressedName(productDefinitionGraph.GetParentGroup(group).Name) == keyPathComponents[1]);
        return productDefinitionGraph.GetOptionsFromGroup(group).First(opt => CompressedName(opt.Name) == keyPathComponents[3]);
    }

    /// <summary>
    /// Splits the provided key into different parts and returns the property value for the nested group or falls back on the main group
    /// </summary>
    public static string GetIpcAssistantPropertyValue(Group ipcGroup, string key)
    {
        // Example: "P.Cat.Sub.Opt" is tried first, and "P.Cat.Sub" is used when that lookup gives
        // null or an empty string.
        var mainGroupKey = string.Join(".", key.Split('.').Take(3));
        var ipcKeyValue = PropertyValueForGroupKey(ipcGroup, key);
        return string.IsNullOrEmpty(ipcKeyValue) ? PropertyValueForGroupKey(ipcGroup, mainGroupKey) : ipcKeyValue;
    }

    private static string PropertyValueForGroupKey(Group ipcGroup, string key)
    {
        // A missing property gives null instead of throwing, which lets the caller fall back.
        return ipcGroup.GetProperty(key)?.ToString();
    }

    public static IEnumerable<Group> GetProductTypes(IProductDefinitionGraph productDefinitionGraph)
    {
        return productDefinitionGraph.GetInputElements<Group>().Where(group => group.ProductType);
    }

    public static bool IsPerformanceGroup(IProductDefinitionGraph productDefinitionGraph, Group assistantGroup)
    {
        // Searches the group itself and all groups below it, returning true as soon as any of
        // their options is marked as a performance option.
        return productDefinitionGraph
            .GetGroupsRecursive(assistantGroup)
            .Concat(new[] { assistantGroup })
            .SelectMany(productDefinitionGraph.GetOptionsFromGroup)
            .Any(IsPerformanceOption);
    }

    public static bool IsPerformanceOption(this Option option)
    {
        // Only a non-empty string counts as a mark; a missing property or a value of another type
        // gives false.
        return !String.IsNullOrEmpty(option.GetProperty("PerformanceAssistantOption") as string);
    }
    #endregion

    public static IpcAssistantOptionTypes OptionTypes2AssistantOptionTypes(OptionTypes optionType, Option option)
    {
        switch (optionType)
        {
            case OptionTypes.Number:
                return IpcAssistantOptionTypes.Number;
            // The cast requires the option to be an OptionList whenever the type is List,
            // otherwise InvalidCastException is thrown; every other type maps to TextList.
            case OptionTypes.List:
                return ((OptionList) option).IsNumberList
                    ? IpcAssistantOptionTypes.NumberList
                    : IpcAssistantOptionTypes.TextList;
            default:
                return IpcAssistantOptionTypes.TextList;
        }
    }
}
