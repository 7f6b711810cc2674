/*
 * Reads and edits a product definition graph for IPC product types. It finds the product type
 * group (given or currently selected), its configurable component groups and their option lists,
 * and the conditioned actions whose MlfbModifier action expressions each carry an MLFB index
 * operand and a character operand. The read methods build an order number from the base MLFB by
 * overlaying the characters set by selected list values, then appending the suffixes of Z-option
 * values. The edit methods rewrite operand constant values, or the suffix of a Z-option list
 * value. The Transform methods convert between 0–17, 1–18 and 1–16 index numbering, each of which
 * skips separator positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Logging;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper.Ipc;

/// <summary>
/// Stateless; every method works only on the graph, service and groups passed in. Methods with an
/// optional product type group reject a non-product-type group with IpcException and otherwise fall
/// back to graph.GetSelectedProductType().
/// </summary>
public static class IpcHelper
{
    /// <summary>
    /// Collects the index setter operands of all MlfbModifier expressions of ca and rewrites only
    /// the first one whose constant parses to oldMlfbIndex. If no operand holds oldMlfbIndex, the
    /// graph is left unchanged and no new operand is created.
    /// </summary>
    public static void UpdateMlfbDigitChangedByConditionedAction(IProductDefinitionGraph graph, ConditionedAction ca, int oldMlfbIndex,
        int newMlfbIndex)
    {
        var existingSwitchActionSetter = graph.GetActionExpressions(ca)
            .Where(ae => ae.Operator == ActionOperators.MlfbModifier)
            .SelectMany(ae => ConditionedActionHelper.GetAllMlfbSetterOperandsForMlfbIndex(graph.GetOperands(ae)))
            .FirstOrDefault(op => op.ConstantValue.ParseToInt() == oldMlfbIndex);

        // only set clear index setter when it was there first to prevent duplicities
        if (existingSwitchActionSetter != null)
        {
            existingSwitchActionSetter.ConstantValue = newMlfbIndex.ToString();
        }
    }

    /// <summary>
    /// The Z-options group sets no digit, so it is skipped. For every other component, each
    /// MLFB-setting conditioned action gets newMlfbIndex on the first MlfbModifier expression only.
    /// A component without such actions makes GetAllMlfbSetterConditionedActions throw
    /// IpcException.
    /// </summary>
    public static void UpdateMlfbDigitChangedByConfigurableIpcComponent(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph,
        Group ipcComponentGroup, int mlfbIndex)
    {
        if (IpcZOptionsHelper.IsZOptionsGroup(ipcComponentGroup))
        {
            return;
        }

        foreach (var conditionedAction in GetAllMlfbSetterConditionedActions(graphService, graph, ipcComponentGroup))
        {
            SetMlfbDigitChangedByConditionedAction(graph, conditionedAction, mlfbIndex);
        }
    }

    /// <summary>
    /// An empty list is rejected before anything is written. A Z-option value stores the characters
    /// joined as its suffix. A plain value has them written into its character operands in
    /// ascending index order.
    /// </summary>
    public static void SetMlfbCharacterChangedByListOptionValue(IProductDefinitionGraph graph, OptionListValue listValue, List<string> newCharacters)
    {
        if (!newCharacters.Any())
        {
            throw new IpcException("At least one character required for MLFB setting ConditonedAction");
        }

        if (!ListValueIsZOption(graph, listValue))
        {
            SetMlfbCharacterChangedByListOptionConditionedAction(graph, listValue, newCharacters);
        }
        else
        {
            SetMlfbCharactersSetByZListOption(listValue, newCharacters);
        }
    }

    /// <summary>
    /// Sets each configurable component's Sorting from the MLFB digits it changes, so that
    /// GetConfigurableIpcComponents returns components in MLFB position order.
    /// </summary>
    public static void UpdateComponentGroupSorting(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph, Group? ipcTypeGroup = null)
    {
        if (ipcTypeGroup != null && ipcTypeGroup.ProductType == false)
        {
            throw new IpcException($"Usage error - group {ipcTypeGroup.Name} is not a product type!");
        }

        var productTypeGroup = ipcTypeGroup ?? graph.GetSelectedProductType();
        if (productTypeGroup == null)
        {
            throw new IpcException("No IPC specified and file currently loaded isn't a product type.");
        }

        foreach (var configCompGroup in GetConfigurableIpcComponents(graph, productTypeGroup))
        {
            // For the Z-options group this list is empty, so Min() would throw there; the branch
            // below avoids calling it. For other groups the list is never empty:
            // GetAllMlfbSetterConditionedActions throws when there are no setters, and each
            // remaining action has at least one MlfbModifier expression.
            var changedDigits = GetMlfbDigitsChangedByConfigurableIpcComponent(graphService, graph, configCompGroup);
            if (IpcZOptionsHelper.IsZOptionsGroup(configCompGroup))
            {
                // 99 is above every 0–17 index, so the Z-options group sorts after all
                // digit-setting components.
                configCompGroup.Sorting = 99;
            }
            else
            {
                // Example: a component changing digits 9 and 4 gets Sorting 4.
                configCompGroup.Sorting = changedDigits.Min();
            }
        }
    }

    /// <summary>
    ///     Transform index from [0-17] to [1-16]
    /// </summary>
    /// <param name="mlfbIndex"></param>
    public static int TransformIndex0_17To1_16(int mlfbIndex)
    {
        // Positions 7 and 13 are separators and throw ArgumentException. Examples: 0 → 1, 6 → 7, 8
        // → 8, 12 → 12, 14 → 13, 17 → 16. This is the inverse of TransformIndex1_16To0_17.
        return mlfbIndex switch
        {
            >= 0 and <= 6 => mlfbIndex + 1,
            >= 8 and <= 12 => mlfbIndex,
            >= 14 and <= 17 => mlfbIndex - 1,
            _ => throw new ArgumentException($"Die angegebene MLFB Stelle: {mlfbIndex} ist nicht gültig", nameof(mlfbIndex))
        };
    }

    /// <summary>
    /// Only pre-configured IPCs with IsOptional false are removed; optional ones stay. If the
    /// product type has no IpcProperties, nothing happens.
    /// </summary>
    public static void RemoveNonOptionalPreConfiguredIpcs(IProductDefinitionGraph graph, Group? ipcTypeGroup = null)
    {
        if (null != ipcTypeGroup && ipcTypeGroup.ProductType == false)
        {
            throw new IpcException($"Usage error - group {ipcTypeGroup.Name} is not a product type!");
        }

        var productTypeGroup = ipcTypeGroup ?? graph.GetSelectedProductType();
        var ipcProps = GetIpcProperties(graph, productTypeGroup);
        if (null == ipcProps)
        {
            return;
        }

        // ToList materializes the matches before any node is removed, so removals do not alter the
        // sequence being walked.
        graph.GetNodesFromOutgoingEdges<PreConfiguredIpc>(ipcProps).Where(preConfig => preConfig.IsOptional == false).ToList()
            .ForEach(graph.RemoveNode);
    }

    /// <summary>
    /// Reads the product-family-level option list named "PredefinedComponentNames". Returns its
    /// value strings sorted with the default string comparer, or an empty sequence when the list is
    /// missing.
    /// </summary>
    public static IEnumerable<string> GetPredefinedComponentTexts(IProductDefinitionGraph graph)
    {
        var preDefNamesOptList = graph.GetInputElements<OptionList>()
            .FirstOrDefault(ol => ol.Name == "PredefinedComponentNames" && ol.DefinedIn == ProductLevels.ProductFamily);
        if (preDefNamesOptList == null)
        {
            return Enumerable.Empty<string>();
        }

        return graph.GetOptionListValuesFromOption(preDefNamesOptList).Select(olv => olv.Value).OrderBy(ilv => ilv);
    }

    /// <summary>
    ///     Transform index from [1-18] to [1-16]
    /// </summary>
    /// <param name="mlfbIndex"></param>
    public static int TransformIndex1_18To1_16(int mlfbIndex)
    {
        // Positions 8 and 14 are separators and throw. Examples: 7 → 7, 9 → 8, 13 → 12, 15 → 13,
        // 18 → 16.
        return mlfbIndex switch
        {
            >= 1 and <= 7 => mlfbIndex,
            >= 9 and <= 13 => mlfbIndex - 1,
            >= 15 and <= 18 => mlfbIndex - 2,
            _ => throw new ArgumentException($"Der angegebene Index: {mlfbIndex} repräsentiert nicht eine gültige MLFB Stelle", nameof(mlfbIndex))
        };
    }

    /// <summary>
    ///     Transform index from [1-16] to [1-18]
    /// </summary>
    /// <param name="mlfbIndex"></param>
    public static int TransformIndex1_16To1_18(int mlfbIndex)
    {
        // Inverse of TransformIndex1_18To1_16; it never yields 8 or 14. Examples: 7 → 7, 8 → 9, 12
        // → 13, 13 → 15, 16 → 18.
        return mlfbIndex switch
        {
            >= 1 and <= 7 => mlfbIndex,
            >= 8 and <= 12 => mlfbIndex + 1,
            >= 13 and <= 16 => mlfbIndex + 2,
            _ => throw new ArgumentException($"Der angegebene Index: {mlfbIndex} repräsentiert nicht eine gültige MLFB Stelle", nameof(mlfbIndex))
        };
    }

    public static bool IsMlfbIndex1_16InUse(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph, int mlfbIndex1_16,
        Group? ipcTypeGroup = null)
    {
        // Example: input 13 becomes 0–17 index 14, which is then compared against the digits
        // changed by the components.
        return IsMlfbIndexInUse(graphService, graph, TransformIndex1_16To0_17(mlfbIndex1_16), ipcTypeGroup);
    }

    /// <summary>
    /// mlfbIndex must be in 0–17 numbering, the numbering the setter operands hold. Every
    /// configurable component of the product type is consulted. The Z-options group contributes no
    /// digits, and any other component without MLFB setters throws IpcException.
    /// </summary>
    public static bool IsMlfbIndexInUse(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph, int mlfbIndex,
        Group? ipcTypeGroup = null)
    {
        if (ipcTypeGroup != null && ipcTypeGroup.ProductType == false)
        {
            throw new IpcException($"Usage error - group {ipcTypeGroup.Name} is not a product type!");
        }

        var indexesWithChange = GetConfigurableIpcComponents(graph, ipcTypeGroup)
            .SelectMany(comp => GetMlfbDigitsChangedByConfigurableIpcComponent(graphService, graph, comp));
        return indexesWithChange.Contains(mlfbIndex);
    }

    /// <summary>
    ///     Transform index from [1-16] to [0-17]
    /// </summary>
    /// <param name="mlfbIndex"></param>
    public static int TransformIndex1_16To0_17(int mlfbIndex)
    {
        // 1–7 shift down by one, 8–12 stay, and 13–16 shift up by one, so 7 and 13 are never
        // produced. Examples: 1 → 0, 7 → 6, 8 → 8, 13 → 14, 16 → 17. Values outside 1–16 throw
        // ArgumentException.
        return mlfbIndex switch
        {
            >= 1 and <= 7 => mlfbIndex - 1,
            >= 8 and <= 12 => mlfbIndex,
            >= 13 and <= 16 => mlfbIndex + 1,
            _ => throw new ArgumentException($"Der angegebene Index: {mlfbIndex} repräsentiert nicht eine gültige MLFB Stelle", nameof(mlfbIndex))
        };
    }

    /// <summary>
    /// Creates the IpcProperties and one pre-configured IPC holding baseMlfb under the name
    /// nameOfBaseMlfb, and marks both Delivery true. The properties are attached to the product
    /// type group first. The pre-configured IPC is then attached to those properties, which
    /// GetPreConfiguredIpcs and RemoveNonOptionalPreConfiguredIpcs read from.
    /// </summary>
    public static IpcProperties CreateIpcPropertiesWithBaseMlfb(IProductDefinitionGraph graph, string basicEquipment, double ePriceFactor,
        string baseMlfb, string nameOfBaseMlfb, Group? ipcTypeGroup = null)
    {
        if (ipcTypeGroup != null && ipcTypeGroup.ProductType == false)
        {
            throw new IpcException($"Usage error - group {ipcTypeGroup.Name} is not a product type!");
        }

        var productTypeGroup = ipcTypeGroup ?? graph.GetSelectedProductType();
        var preConfiguredIpc = ProductDefinitionFactory.CreatePreConfiguredIpc(nameOfBaseMlfb, baseMlfb, false);
        preConfiguredIpc.Delivery = true;
        var ipcProps = ProductDefinitionFactory.CreateIpcProperties(basicEquipment, ePriceFactor);
        ipcProps.Delivery = true;

        graph.AddIpcProperties(productTypeGroup, ipcProps);
        graph.AddPreConfiguredIpc(ipcProps, preConfiguredIpc);
        return ipcProps;
    }

    public static IEnumerable<OptionListValue> SelectedConfigurationOptions(IProductDefinitionGraph graph, Group configurableComponent,
        OptionList componentOptionList)
    {
        // Z-option groups return only the selected values, which may be none. Plain groups fall
        // back to all values when none is selected.
        return !IpcZOptionsHelper.IsZOptionsGroup(configurableComponent)
            ? AppendSummaryForSelectedPlainConfigurationOption(graph, componentOptionList)
            : AppendSummaryForSelectedZOptions(graph, componentOptionList);
    }

    public static IEnumerable<OptionListValue> GetOptionListValuesListForConfigurableIpcComponent(
        IProductDefinitionGraphService productDefinitionGraphService, IProductDefinitionGraph productDefinitionGraph, Group ipcComponentGroup)
    {
        // Only the first visible option list of the component group is used; any further lists are
        // ignored.
        var firstOptionList = productDefinitionGraphService.GetFirstVisibleOptionListForGroup(productDefinitionGraph, ipcComponentGroup);
        return productDefinitionGraph.GetOptionListValuesFromOption(firstOptionList);
    }

    public static IEnumerable<string> GetAllExistingInvalidMlfbTexts(IProductDefinitionGraph graph)
    {
        // Values come from the product-type-level list "InvalidMlfbTexts". They are sorted with
        // the default string comparer, or an empty sequence is returned when the list is absent.
        var invalidOptList = GetInvalidMlfbListOption(graph);
        if (invalidOptList == null)
        {
            return Enumerable.Empty<string>();
        }

        return graph.GetOptionListValuesFromOption(invalidOptList).Select(olv => olv.Value).OrderBy(ilv => ilv);
    }

    /// <summary>
    /// Returns a map from 0–17 MLFB index to the character a list value writes there. A Z-option
    /// value, or one whose setter actions have no expressions, yields the placeholder {0: "?"}.
    /// </summary>
    public static Dictionary<int, string> CharactersAtIndexSetByConfigurableIpcOption(IProductDefinitionGraph graph, OptionListValue listValueInCondition)
    {
        if (IpcZOptionsHelper.IsZOption(listValueInCondition))
        {
            return new Dictionary<int, string> { { 0, "?" } };
        }

        // A value without any IpcMlfbSetter conditioned action throws IpcException in this call,
        // so the emptiness check below is reached only when such actions exist but carry no
        // expressions.
        var actionSettingMlfbActions = GetActionExpressionSettingMlfbCharacter(graph, listValueInCondition).ToList();
        if (actionSettingMlfbActions.Any() == false)
        {
            return new Dictionary<int, string> { { 0, "?" } };
        }

        // Example: expressions with index "4"/character "A" and index "9"/character "3" give {4:
        // "A", 9: "3"}. Two expressions with the same index make ToDictionary throw
        // ArgumentException.
        return actionSettingMlfbActions.Select(
                ae => new
                {
                    CharacterOp = ConditionedActionHelper.GetMlfbSetterOperandForCharacter(graph.GetOperands(ae)),
                    IndexOp = ConditionedActionHelper.GetMlfbSetterOperandForMlfbIndex(graph.GetOperands(ae))
                })
            .ToDictionary(operand => operand.IndexOp.ConstantValue.ParseToInt(), operand => operand.CharacterOp.ConstantValue);
    }

    public static string CreateUniqueMlfbSetterCaName(IProductDefinitionGraph graph, Group componentGroup, string baseSuffix)
    {
        // Example: group "Cpu" with suffix "Std" gives "MlfbSetter.Cpu.Std". Uniqueness is checked
        // only against product-type-level conditioned actions reached from the product definition
        // node.
        var fullName = $"MlfbSetter.{componentGroup.Name}.{baseSuffix}";
        var typeLevelConditionedActions = graph.GetNodesFromOutgoingEdges(graph.GetProductDefinition()).OfType<ConditionedAction>()
            .Where(ca => ca.DefinedIn == ProductLevels.ProductType);
        return GeneratedNameHelper.CheckAndGenerateUniqueName(fullName, typeLevelConditionedActions);
    }

    public static OptionListValue? FindListOptionValueSettingZOption(IProductDefinitionGraph graph, string zOptionString, OptionList optionList)
    {
        // Returns the first value whose suffix equals zOptionString exactly (ordinal,
        // case-sensitive), or null when none does.
        return graph.GetOptionListValuesFromOption(optionList).FirstOrDefault(opt => IpcZOptionsHelper.GetSuffixForListValue(opt) == zOptionString);
    }

    /// <summary>
    ///     Find all OptionListValues that potentially set the given mlfbCharacter
    /// </summary>
    /// <param name="graph">The current graph</param>
    /// <param name="components">IPC component groups</param>
    /// <param name="mlfbCharacter">Character that shall be set</param>
    /// <param name="charIndex">Index of the character from 0-17</param>
    /// <param name="mlfbDigitToCompLookup">Lookup dictionary to find component group for given mlfbDigit</param>
    /// <param name="ipcTypeGroup">IPC type group</param>
    /// <param name="optionList">Out the option list that was used</param>
    /// <returns>All setting OptionListValues</returns>
    public static IEnumerable<OptionListValue> FindListOptionValuesSettingMlfbCharacter(IProductDefinitionGraphService graphService,
        IProductDefinitionGraph graph, IEnumerable<Group> components, string mlfbCharacter, int charIndex,
        Dictionary<int, Group> mlfbDigitToCompLookup, out OptionList? optionList, Group? ipcTypeGroup = null)
    {
        // The out list is the first visible option list of the component that changes charIndex.
        // If no component changes that index, the dictionary lookup throws KeyNotFoundException.
        optionList = GetOptionListSettingMlfbIndex(graphService, graph, charIndex, mlfbDigitToCompLookup);

        // A "." character is replaced by the base MLFB character at charIndex when ipcTypeGroup is
        // given; see GetOptionListValuesForMlfbCharacter.
        return GetOptionListValuesForMlfbCharacter(graph, optionList, charIndex, mlfbCharacter, ipcTypeGroup);
    }

    public static IEnumerable<ActionExpression> GetActionExpressionSettingMlfbCharacter(IProductDefinitionGraph graph, OptionListValue listValueInCondition)
    {
        // Throws IpcException immediately if the value has no IpcMlfbSetter action. Otherwise
        // returns every action expression of those actions, ordered by their Sorting.
        return GetMlfbConditionedActionOnListValue(graph, listValueInCondition)
            .SelectMany(graph.GetActionExpressions)
            .OrderBy(act => act.Sorting);
    }

    private static IEnumerable<OptionListValue> AppendSummaryForSelectedZOptions(IProductDefinitionGraph graph, OptionList componentOptionList)
    {
        // Lazy filter; it is evaluated each time the caller enumerates it.
        var validOptions = graph.GetOptionListValuesFromOption(componentOptionList).Where(olv => olv.Selected);
        return validOptions;
    }

    private static IEnumerable<ConditionedAction> FilterByMlfbSetterConditionedActions(IProductDefinitionGraph graph,
        IEnumerable<ConditionedAction> conditionedActions)
    {
        // Keeps an action if any of its expressions uses the MlfbModifier operator; its other
        // expressions are not checked.
        return conditionedActions.Where(
            ca => graph.GetActionExpressions(ca).Any(
                      ae => ae.Operator == ActionOperators.MlfbModifier));
    }

    public static IEnumerable<ConditionedAction> GetAllMlfbSetterConditionedActions(IProductDefinitionGraphService graphService,
        IProductDefinitionGraph graph, Group ipcComponentGroup)
    {
        // The service supplies the conditioned actions of the group's lists, and only the
        // MLFB-setting ones are kept.
        var actionsOfProductTypeComponent = graphService.GetConditionedActionsForListInGroup(graph, ipcComponentGroup);
        var mlfbSetterConditionedActions = FilterByMlfbSetterConditionedActions(graph, actionsOfProductTypeComponent).ToList();
        if (!mlfbSetterConditionedActions.Any())
        {
            throw new IpcException("Every configurable IPC Component needs at least one action setting the MLFB");
        }

        return mlfbSetterConditionedActions;
    }

    public static IEnumerable<string> GetAllTrunkMlfbs(IProductDefinitionGraph graph)
    {
        // Yields one entry per product type, in the order GetAllProductTypes returns them, with an
        // empty string where the TrunkMlfb property is missing.
        return graph.GetAllProductTypes().Select(ipcGroup => GetTrunkMlfb(graph, ipcGroup));
    }

    /// <summary>
    /// The trunk order numbers of the IPC family structure (the product definition graph that the IPC service loads).
    /// </summary>
    public static IEnumerable<string> GetAllTrunkMlfbs(this IXGraph ipcFamilyStructure)
    {
        // The extension accepts any IXGraph but works only on a product definition graph; any
        // other graph throws ArgumentException before delegating.
        if (ipcFamilyStructure is not IProductDefinitionGraph productDefinitionGraph)
        {
            throw new ArgumentException("The IPC family structure is not a product definition graph.", nameof(ipcFamilyStructure));
        }

        return GetAllTrunkMlfbs(productDefinitionGraph);
    }

    public static string GetBaseMlfb(IProductDefinitionGraph graph, Group ipcTypeGroup)
    {
        // The base article's DefaultMlfb is the template that GetCurrentIpcConfigurationAsMlfb
        // overlays and that GetOptionListValuesForMlfbCharacter reads for ".".
        var ipcTypeBaseArticle = IpcArticleHelper.GetBaseArticle(graph, ipcTypeGroup);
        if (ipcTypeBaseArticle == null)
        {
            throw new IpcException($"No article found for {ipcTypeGroup.Name}");
        }

        if (ipcTypeBaseArticle.DefaultMlfb == null)
        {
            throw new IpcException($"Base article has no base MLFB!");
        }

        return ipcTypeBaseArticle.DefaultMlfb;
    }

    public static string GetBasicEquipment(IProductDefinitionGraph graph, Group? ipcTypeGroup = null)
    {
        if (ipcTypeGroup != null && ipcTypeGroup.ProductType == false)
        {
            throw new IpcException($"Usage error - group {ipcTypeGroup.Name} is not a product type!");
        }

        var productTypeGroup = ipcTypeGroup ?? graph.GetSelectedProductType();
        var ipcProp = GetIpcProperties(graph, productTypeGroup);
        // Returns an empty string instead of null when the product type has no IpcProperties.
        return ipcProp != null ? ipcProp.BasicEquipment : string.Empty;
    }

    public static IEnumerable<Group> GetConfigurableIpcComponents(IProductDefinitionGraph graph, Group? ipcTypeGroup = null)
    {
        if (ipcTypeGroup != null && ipcTypeGroup.ProductType == false)
        {
            throw new IpcException($"Usage error - group {ipcTypeGroup.Name} is not a product type!");
        }

        var productTypeGroup = ipcTypeGroup ?? graph.GetSelectedProductType();
        // Only visible direct child groups are returned, ordered by Sorting, the value
        // UpdateComponentGroupSorting assigns. The sequence is lazy, so it reflects the graph at
        // the time of enumeration.
        return graph.GetGroupsFromParent(productTypeGroup)
            .Where(group => group.Visible)
            .OrderBy(group => group.Sorting);
    }

    /// <summary>
    /// Builds the order number from the base MLFB, walking the components in Sorting order. Plain
    /// components overwrite characters at their indexes. Z-options groups append "-Z" once, only if
    /// some Z value is selected, followed by " " plus each selected suffix. Example: base "1234567"
    /// with a component mapping {2: "X"}, then selected suffixes "A01" and "B02", gives "12X4567-Z
    /// A01 B02".
    /// </summary>
    public static string GetCurrentIpcConfigurationAsMlfb(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph,
        Group? ipcTypeGroup = null)
    {
        if (ipcTypeGroup != null && ipcTypeGroup.ProductType == false)
        {
            throw new IpcException($"Usage error - group {ipcTypeGroup.Name} is not a product type!");
        }

        var productTypeGroup = ipcTypeGroup ?? graph.GetSelectedProductType();

        var mlfb = GetBaseMlfb(graph, productTypeGroup);
        // The flag keeps "-Z" to a single occurrence even when several Z-options groups exist or
        // one has many selected values.
        var zOptionDelimiterAdded = false;
        foreach (var ipcComponent in GetConfigurableIpcComponents(graph, productTypeGroup))
        {
            var configOptionList = graphService.GetFirstVisibleOptionListForGroup(graph, ipcComponent);

            if (IpcZOptionsHelper.IsZOptionsGroup(ipcComponent))
            {
                var anyZOptionSelect = graph.GetOptionListValuesFromOption(configOptionList).Any(olv => olv.Selected);

                if (!zOptionDelimiterAdded && anyZOptionSelect)
                {
                    mlfb += "-Z";
                    zOptionDelimiterAdded = true;
                }

                mlfb = UpdateMlfbBySelectedZOptionsInternal(graph, configOptionList, mlfb);
            }
            else
            {
                mlfb = UpdateMlfbBySelectedListValuesInternal(graph, configOptionList, mlfb);
            }
        }

        return mlfb;
    }

    public static OptionList? GetInvalidMlfbListOption(IProductDefinitionGraph graph)
    {
        // Returns null when no product-type-level list named "InvalidMlfbTexts" exists.
        var invalidMLfbOptList = graph.GetInputElements<OptionList>()
            .FirstOrDefault(ol => ol.Name == "InvalidMlfbTexts" && ol.DefinedIn == ProductLevels.ProductType);
        return invalidMLfbOptList;
    }

    public static Dictionary<OptionListValue, List<InformationOption>> GetInvalidMlfbListValueToInfoOption(IProductDefinitionGraph graph, Group ipcTypeGroup)
    {
        // Maps each invalid-MLFB list value (the right operand) to the information options (left
        // operands) that IpcInvalidMlfb actions link to it. Distinct drops an action reached from
        // several information options, so its expressions are not counted twice. Single throws
        // InvalidOperationException unless each expression has exactly one such operand on each
        // side.
        return graph.GetInputElements<InformationOption>().Where(io => io.DefinedIn == ProductLevels.ProductType)
            .SelectMany(graph.GetConditionedActionsFromInputElement)
            .Where(ca => ca.ConditionedActionType == ConditionedActionType.IpcInvalidMlfb)
            .Distinct()
            .SelectMany(graph.GetActionExpressions)
            .Select(ae =>
                new
                {
                    OLV = graph.GetOperands(ae).Where(op => op.Position == OperandPositions.Right).Select(op => op.Target).OfType<OptionListValue>()
                        .Single(),
                    IO = graph.GetOperands(ae).Where(op => op.Position == OperandPositions.Left).Select(op => op.Target).OfType<InformationOption>()
                        .Single()
                })
            .GroupBy(grp => grp.OLV, grp => grp.IO)
            .ToDictionary(grp => grp.Key, grp => grp.ToList());
    }

    public static IEnumerable<OptionListValue> GetInvolvedZOptionListValues(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph,
        string zOptionsPart, IEnumerable<Group> ipcComponents)
    {
        // A part shorter than three characters is treated as having no Z options.
        if (string.IsNullOrEmpty(zOptionsPart) || zOptionsPart.Length < 3)
        {
            return Enumerable.Empty<OptionListValue>();
        }

        // Only the first Z-options group among the components is searched.
        var ipcOptionGroup = ipcComponents.FirstOrDefault(IpcZOptionsHelper.IsZOptionsGroup);
        if (ipcOptionGroup == null)
        {
            return Enumerable.Empty<OptionListValue>();
        }

        var optionList = graphService.GetFirstVisibleOptionListForGroup(graph, ipcOptionGroup);
        if (optionList == null)
        {
            throw new IpcException("No OptionList found in configurable component group!");
        }

        var zOptionsSuffixList = new List<OptionListValue>();
        // Results keep the order of the Z options in the string. Unknown Z options are logged and
        // skipped rather than failing the lookup.
        foreach (var zOptionString in IpcQueries.GetIndividualZOptionsFromZOptionsString(zOptionsPart))
        {
            var foundZOption = FindListOptionValueSettingZOption(graph, zOptionString, optionList);

            if (foundZOption == null)
            {
                GLog.Warning(nameof(IpcHelper), "ListOption for Z-Option {zOptionString} not found!", [zOptionString]);
                continue;
            }

            zOptionsSuffixList.Add(foundZOption);
        }

        return zOptionsSuffixList;
    }

    public static IpcProperties? GetIpcProperties(IProductDefinitionGraph graph, Group? ipcTypeGroup = null)
    {
        if (ipcTypeGroup != null && ipcTypeGroup.ProductType == false)
        {
            throw new IpcException($"Usage error - group {ipcTypeGroup.Name} is not a product type!");
        }

        var productTypeGroup = ipcTypeGroup ?? graph.GetSelectedProductType();
        // Returns the first IpcProperties linked from the product type, or null when there is
        // none.
        return graph.GetNodesFromOutgoingEdges<IpcProperties>(productTypeGroup).FirstOrDefault();
    }

    public static IEnumerable<string> GetMlfbCharactersSetByConfigurableIpcOption(IProductDefinitionGraph graph, OptionListValue listValue)
    {
        // A Z-option value yields its suffix split into one-character strings; for example, "A01"
        // gives "A", "0", "1".
        if (ListValueIsZOption(graph, listValue))
        {
            var suffixTXT = IpcZOptionsHelper.GetSuffixForListValue(listValue);
            return suffixTXT.ToCharArray().Select(ch => ch.ToString()).ToList();
        }

        // A plain value yields the characters of its index map, or "?" when it has no setter
        // expressions.
        return CharactersAtIndexSetByConfigurableIpcOption(graph, listValue).Values;
    }

    public static IEnumerable<ConditionedAction> GetMlfbConditionedActionOnListValue(IProductDefinitionGraph graph, OptionListValue listValue)
    {
        // Only actions of type IpcMlfbSetter count. The list is materialized, so the throw below
        // happens at call time, not on enumeration.
        var actionsSettingMlfb =
            graph.GetConditionedActionsFromInputElement(listValue)
                .Where(ca => ca.ConditionedActionType == ConditionedActionType.IpcMlfbSetter)
                .ToList();
        if (!actionsSettingMlfb.Any())
        {
            throw new IpcException("Every configurable IPC Component needs at least one action setting the MLFB");
        }

        return actionsSettingMlfb;
    }

    public static IEnumerable<int> GetMlfbDigitsChangedByConditionedAction(IProductDefinitionGraph graph, ConditionedAction conditionedAction)
    {
        // Returns one index per MlfbModifier expression, sorted ascending. Example: expressions
        // with indexes "9" and "4" yield 4, 9. The result is lazy, so a non-numeric index makes
        // int.Parse throw FormatException only when the caller enumerates.
        return graph.GetActionExpressions(conditionedAction).Where(ae => ae.Operator == ActionOperators.MlfbModifier)
            .OrderBy(ae => int.Parse(ConditionedActionHelper.GetMlfbSetterOperandForMlfbIndex(graph.GetOperands(ae)).ConstantValue))
            .Select(ae => ConditionedActionHelper.GetMlfbSetterOperandForMlfbIndex(graph.GetOperands(ae))).Select(operand => operand.ConstantValue.ParseToInt());
    }

    public static List<int> GetMlfbDigitsChangedByConfigurableIpcComponent(IProductDefinitionGraphService graphService,
        IProductDefinitionGraph graph, Group ipcComponentGroup)
    {
        // The Z-options group changes no fixed digit, so it returns an empty list. Callers such as
        // UpdateComponentGroupSorting rely on this.
        if (IpcZOptionsHelper.IsZOptionsGroup(ipcComponentGroup))
        {
            return new List<int>();
        }

        // Distinct merges digits set by several actions. Example: two list-value actions that both
        // set 4 and 5 give [4, 5].
        return GetAllMlfbSetterConditionedActions(graphService, graph, ipcComponentGroup)
            .SelectMany(ca => GetMlfbDigitsChangedByConditionedAction(graph, ca)).Distinct().ToList();
    }

    /// <summary>
    ///     Find all OptionListValues that potentially set the given mlfbCharacter
    /// </summary>
    /// <param name="graph">The current graph</param>
    /// <param name="listOption">OptionList to search in</param>
    /// <param name="mlfbIndex">Index in Mlfb that shall be set</param>
    /// <param name="requiredMlfbCharacter">Character that shall be set</param>
    /// <param name="ipcTypeGroup">IPC type group</param>
    /// <returns>All setting OptionListValues</returns>
    public static IEnumerable<OptionListValue> GetOptionListValuesForMlfbCharacter(IProductDefinitionGraph graph, OptionList listOption, int mlfbIndex,
        string requiredMlfbCharacter, Group? ipcTypeGroup = null)
    {
        var olvList = graph.GetOptionListValuesFromOption(listOption);

        // With a product type given, "." means "keep the base MLFB character". It is replaced by
        // the base character at mlfbIndex; for example, base "AB3" at index 2 turns "." into "3".
        // If the index lies beyond the base, "." is matched literally.
        if (null != ipcTypeGroup && string.Equals(requiredMlfbCharacter, ".", StringComparison.Ordinal))
        {
            var ipcBaseMlfb = GetBaseMlfb(graph, ipcTypeGroup);
            if (mlfbIndex < ipcBaseMlfb.Length)
            {
                requiredMlfbCharacter = ipcBaseMlfb[mlfbIndex].ToString();
            }
        }

        // Builds each value's index map, which throws IpcException for a plain value without
        // setter actions. A value matches when it writes exactly requiredMlfbCharacter (ordinal)
        // at mlfbIndex.
        return olvList.Select(olv => new
        {
            OLV = olv,
            IndexCharMap = CharactersAtIndexSetByConfigurableIpcOption(graph, olv)
        }).Where(v => v.IndexCharMap.ContainsKey(mlfbIndex) && v.IndexCharMap[mlfbIndex] == requiredMlfbCharacter).Select(value => value.OLV);
    }

    public static IEnumerable<PreConfiguredIpc> GetPreConfiguredIpcs(IProductDefinitionGraph graph, Group? ipcTypeGroup = null)
    {
        if (null != ipcTypeGroup && ipcTypeGroup.ProductType == false)
        {
            throw new IpcException($"Usage error - group {ipcTypeGroup.Name} is not a product type!");
        }

        var productTypeGroup = ipcTypeGroup ?? graph.GetSelectedProductType();
        var ipcProps = GetIpcProperties(graph, productTypeGroup);
        if (null == ipcProps)
        {
            return Enumerable.Empty<PreConfiguredIpc>();
        }

        // Sorted by Name. Returns an empty sequence when the product type has no IpcProperties.
        return graph.GetNodesFromOutgoingEdges<PreConfiguredIpc>(ipcProps).OrderBy(preConfig => preConfig.Name);
    }

    public static Price GetTotalPriceForIpc(IProductDefinitionGraph graph, PriceType priceType, Group? ipcTypeGroup = null)
    {
        if (ipcTypeGroup != null && ipcTypeGroup.ProductType == false)
        {
            throw new IpcException($"Usage error - group {ipcTypeGroup.Name} is not a product type!");
        }

        var productTypeGroup = ipcTypeGroup ?? graph.GetSelectedProductType();

        // Sums CurrentPriceCents of the requested type over the prices of every selected value in
        // every product-type-level option list in the graph, passing 1 to PriceHelper for each
        // value.
        var lastPrice = graph.GetInputElements<OptionList>().Where(ie => ie.DefinedIn == ProductLevels.ProductType)
            .SelectMany(graph.GetOptionListValuesFromOption)
            .Where(olv => olv.Selected)
            .SelectMany(olv => PriceHelper.GetPricesForElement(graph, olv, 1))
            .Where(price => price.PriceType == priceType)
            .Sum(price => price.CurrentPriceCents);

        var basePrice = PriceHelper.GetPricesForElement(graph, productTypeGroup).FirstOrDefault(price => price.PriceType == priceType);

        // The base uses PriceCents of the product type group's first price of that type, or 0 when
        // there is none, and supplies the currency, or "" when there is none. Example: base 10000
        // plus selected values of 500 and 250 gives 10750.
        return ProductDefinitionFactory.CreatePrice((basePrice?.PriceCents ?? 0) + lastPrice, priceType, basePrice?.Currency ?? "");
    }

    /// <summary>
    ///     Gets the trunk MLFB of the given IPC type group.
    /// </summary>
    /// <param name="graph">The current graph</param>
    /// <param name="ipcTypeGroup">The group to process</param>
    /// <returns>TrunkMlfb for given IPC from its property "TrunkMlfb"</returns>
    public static string GetTrunkMlfb(IProductDefinitionGraph graph, Group ipcTypeGroup)
    {
        // A missing or non-string TrunkMlfb property yields an empty string.
        return ipcTypeGroup.GetProperty("TrunkMlfb") as string ?? string.Empty;
    }

    public static bool IsUserConfigurable(IProductDefinitionGraph productDefinitionGraph, Group ipcGroup)
    {
        // The property pattern also rejects a null group.
        if (ipcGroup is not { ProductType: true })
        {
            throw new IpcException("Invalid parameter: ProductType group expected");
        }

        var property = ipcGroup.GetProperty("PreConfiguredOnly") as string;
        // A missing PreConfiguredOnly property means the IPC is configurable. "true" returns false
        // and "false" returns true; any other text makes bool.Parse throw FormatException.
        return property is not { } || !bool.Parse(property);
    }

    public static Dictionary<int, Group> MlfbDigitToComponentLookup(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph,
        IEnumerable<Group> ipcComponents)
    {
        // Computes the digits of every component once before the dictionary is built. Non-Z
        // components without MLFB setters throw IpcException here.
        var mlfbDigitToComponentLookUp = ipcComponents
            .Select(comp => new { Digits = GetMlfbDigitsChangedByConfigurableIpcComponent(graphService, graph, comp), Component = comp }).ToList();

        var dictionary = new Dictionary<int, Group>();
        foreach (var lookupPair in mlfbDigitToComponentLookUp)
        {
            // When two components change the same digit, the later component in input order wins.
            // Example: A sets {4, 5} and B sets {5}, which gives 4 → A and 5 → B.
            lookupPair.Digits.ForEach(d => dictionary[d] = lookupPair.Component);
        }

        return dictionary;
    }

    public static void SetMlfbDigitChangedByConditionedAction(IProductDefinitionGraph graph, ConditionedAction ca, int newMlfbIndex)
    {
        // Only the first MlfbModifier expression is changed. First throws
        // InvalidOperationException when the action has none.
        var switchActionSetter = graph.GetActionExpressions(ca).First(ae => ae.Operator == ActionOperators.MlfbModifier);
        ConditionedActionHelper.GetMlfbSetterOperandForMlfbIndex(graph.GetOperands(switchActionSetter)).ConstantValue = newMlfbIndex.ToString();
    }

    private static void SetMlfbCharacterChangedByListOptionConditionedAction(IProductDefinitionGraph graph, OptionListValue listValue,
        List<string> newCharacters)
    {
        // Re-sorts by numeric index, so the characters are assigned left to right by MLFB
        // position. Because LINQ OrderBy is a stable sort, expressions with equal indexes keep
        // their Sorting order.
        var actionsSettingMlfbSorted = GetActionExpressionSettingMlfbCharacter(graph, listValue).OrderBy(ae => int.Parse(
            ConditionedActionHelper.GetMlfbSetterOperandForMlfbIndex(graph.GetOperands(ae)).ConstantValue));
        var i = 0;
        foreach (var ae in actionsSettingMlfbSorted)
        {
            if (newCharacters.Count < i)
            {
                return;
            }

            // Stops once the characters run out, leaving the remaining expressions unchanged.
            // Characters beyond the number of expressions are ignored. Example: indexes 9 and 4
            // with ["A", "B"] set index 4 to "A" and index 9 to "B".
            if (newCharacters.Count == i)
            {
                break;
            }

            ConditionedActionHelper.GetMlfbSetterOperandForCharacter(graph.GetOperands(ae)).ConstantValue = newCharacters[i++];
        }
    }

    private static OptionList? GetOptionListSettingMlfbIndex(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph,
        int charIndex, Dictionary<int, Group> mlfbDigitToComponentLookup)
    {
        // Throws KeyNotFoundException when no component changes charIndex.
        var ipcComponent = mlfbDigitToComponentLookup[charIndex];
        return graphService.GetFirstVisibleOptionListForGroup(graph, ipcComponent);
    }

    private static bool ListValueIsZOption(IProductDefinitionGraph graph, OptionListValue listValue)
    {
        // Walks from the list value up to its option list, then up to the component group, and
        // tests that group.
        var optList = graph.GetParent(listValue);
        var ipcGroup = graph.GetParent(optList);
        return IpcZOptionsHelper.IsZOptionsGroup(ipcGroup);
    }

    private static string UpdateMlfbBySelectedListValuesInternal(IProductDefinitionGraph graph, OptionList componentOptionList, string mlfb)
    {
        // Uses the selected value, or else the first value; First throws InvalidOperationException
        // on an empty list.
        var listValue = graph.GetOptionListValuesFromOption(componentOptionList).FirstOrDefault(olv => olv.Selected);
        listValue ??= graph.GetOptionListValuesFromOption(componentOptionList).First();
        var charIndexMap = CharactersAtIndexSetByConfigurableIpcOption(graph, listValue);

        foreach (var item in charIndexMap)
        {
            // Indexes at or beyond the current length are skipped. Each mapped string replaces
            // exactly one character. Example: "1234567" with {2: "X"} becomes "12X4567"; the {0:
            // "?"} placeholder puts "?" first.
            if (item.Key < mlfb.Length)
            {
                mlfb = mlfb.Substring(0, item.Key) + item.Value + mlfb.Substring(item.Key + 1);
            }
        }

        return mlfb;
    }

    private static string UpdateMlfbBySelectedZOptionsInternal(IProductDefinitionGraph graph, OptionList componentOptionList, string mlfb)
    {
        // Each selected value appends a space and its suffix, in list order.
        var optionsListValues = graph.GetOptionListValuesFromOption(componentOptionList).Where(olv => olv.Selected);
        foreach (var value in optionsListValues)
        {
            mlfb += " " + IpcZOptionsHelper.GetSuffixForListValue(value);
        }

        return mlfb;
    }

    private static void SetMlfbCharactersSetByZListOption(OptionListValue listValue, IEnumerable<string> newCharacters)
    {
        // Characters are concatenated with no separator; for example, ["A", "0", "1"] becomes
        // "A01".
        var joinedSuffix = string.Join("", newCharacters);
        IpcZOptionsHelper.SetSuffixForListValue(listValue, joinedSuffix);
    }

    private static IEnumerable<OptionListValue> AppendSummaryForSelectedPlainConfigurationOption(IProductDefinitionGraph graph,
        OptionList componentOptionList)
    {
        // Materialized so the emptiness check does not enumerate the filter twice. When nothing is
        // selected, all values of the list are returned instead.
        var validOptions = graph.GetOptionListValuesFromOption(componentOptionList).Where(olv => olv.Selected).ToList();
        if (!validOptions.Any())
        {
            return graph.GetOptionListValuesFromOption(componentOptionList);
        }

        return validOptions;
    }
}
