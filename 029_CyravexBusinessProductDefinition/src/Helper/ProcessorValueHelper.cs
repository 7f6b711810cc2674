/*
 * Reads and writes option values on a product definition graph. GetDefaultOrUserValue uses
 * reflection to resolve a property, preferring a "Default"-prefixed counterpart. The setters
 * dispatch by element type through SetBusinessObjectValue. Selecting and clearing list values goes
 * through SetSelectedByListValue and UnselectAllOptionValues, while article-based options and
 * values are driven by counts through ArticleCountHelper. The default-value methods reset simple
 * options with ResetValue or ResetUserValue, clear list options and then select the graph's
 * default option value. The changedByUser flag chooses between the
 * UserSelected/UserValue/UserValues side and the Selected/Value/Values side throughout.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper;

/// <summary>
/// Static class with helper methods for reading the values of an InputElement.
/// </summary>
public static class ProcessorValueHelper
{
    /// <summary>
    /// Copies the user value of all options from the original graph to the copied graph.
    /// </summary>
    public static void CopyOptionValues(IProductDefinitionGraph originalGraph,
        IProductDefinitionGraph copiedGraph)
    {
        // The options are materialized into a list before the loop. Options whose Id has no Option
        // counterpart in the original graph keep their current values. Matched options get both
        // Value and UserValue copied.
        foreach (var option in copiedGraph.GetInputElements<Option>().ToList())
        {
            var originalOption = originalGraph.GetInputElement(option.Id) as Option;
            if (originalOption == null)
            {
                continue;
            }
            option.Value = originalOption.Value;
            option.UserValue = originalOption.UserValue;
        }
    }

    /// <summary>
    /// Resets the defaults of options whose mapping mode holds both Family and MappingSource, or is
    /// 0. It then builds the processor and returns it after Process has run.
    /// </summary>
    [SuppressMessage("Performance", "CA1859:Change return type of method 'ProcessConditionedActions' from 'ConditionedActionProcessor' to an interface type for improved performance")]
    public static ConditionedActionProcessor ProcessConditionedActions(this IProductDefinitionGraph productDefinitionGraph, IBaseProductService productService)
    {
        // Defaults are applied before the processor is constructed, so Process works on the reset
        // values.
        SetDefaultValues(productDefinitionGraph, MappingMode.Family | MappingMode.MappingSource);

        var conditionedActionProcessor = new ConditionedActionProcessor(
            productDefinitionGraph, productService);
        conditionedActionProcessor.Process();

        return conditionedActionProcessor;
    }

    #region GetValue-Methods

    /// <summary>
    /// Resolution order: a Selected lookup on an OptionValue returns its default-or-user selection
    /// at once. Otherwise a property named "Default" plus the property name is looked up. For
    /// "Value", UserValue is taken first. If a default property exists, its value then replaces the
    /// user value. For example, for "Value" on a type with a DefaultValue property, DefaultValue is
    /// what gets converted and returned.
    /// </summary>
    public static object? GetDefaultOrUserValue(object source, PropertyInfo property,
        IProductDefinitionGraph productDefinitionGraph)
    {
        var optionValue = source as OptionValue;

        if (null != optionValue && property.Name == "Selected")
        {
            return optionValue.IsDefaultOrUserSelected();
        }

        object? actualPropertyValue = null;
        var defaultProperty = source.GetType()
            .GetProperty("Default" + property.Name);

        if (defaultProperty == null)
        {
            // These properties have no Default-prefixed counterpart, so the property itself is
            // read as the fallback.
            if (property.Name == "Count" || (source is OptionValue && property.Name == "Selected")
                || property.Name == nameof(OptionNumber.MaxValue))
            {
                defaultProperty = property;
            }
        }

        if ("Value" == property.Name)
        {
            var userValue = source.GetType().GetProperty("UserValue")
                ?.GetValue(source, null);

            // An ArticleOption whose user value is a Value with null StringValue and an empty
            // ListValue is treated as having no user value.
            if (userValue != null)
            {
                // required to ignore initial value after reloading the product definition
                // (due to article assistant on order entry)
                var dontTakeUserValue = source is ArticleOption
                                        && userValue is Value value
                                        && value.StringValue == null && value.ListValue.Count == 0;
                if (!dontTakeUserValue)
                {
                    actualPropertyValue = userValue;
                }
            }
        }

        if (defaultProperty != null)
        {
            // A Group's Count is always reported as 0 rather than read from the object.
            if (source is Group && defaultProperty.Name == nameof(Group.Count))
            {
                actualPropertyValue = 0;
            }
            else
            {
                actualPropertyValue = defaultProperty.GetValue(source, null);
            }
        }

        // The result is converted to the requested property's type with its TypeDescriptor
        // converter. A Value is handed over as-is; any other object goes by its string form, e.g.
        // the int 3 for Count becomes "3" and then 3.
        if (actualPropertyValue != null)
        {
            if (actualPropertyValue is Value)
            {
                return TypeDescriptor.GetConverter(property.PropertyType)
                    .ConvertFrom(actualPropertyValue);
            }
            return TypeDescriptor.GetConverter(property.PropertyType)
                .ConvertFrom(actualPropertyValue.ToString()!);
        }


        // Reached only when nothing non-null was found. An ArticleOption's "Value" then falls back
        // to the graph's default option value, returned without conversion.
        var articleOption = source as ArticleOption;
        if (null != articleOption && property.Name == "Value")
        {
            return productDefinitionGraph.GetDefaultOptionValue(articleOption);
        }

        return null;
    }

    /// <summary>
    /// <para>Returns if the InputElement is considered as null or unset. </para>
    /// <para>Special cases are Options, enums and strings.</para>
    /// </summary>
    public static bool IsValueNull(object? value)
    {
        // A Value with null or empty StringValue counts as null only when its ListValue is null or
        // empty. Any other input counts as null when its string form is null, empty or the literal
        // "Null". For example, null yields true and a Value whose StringValue is "x" yields false.
        return value is Value && string.IsNullOrEmpty(((Value)value).StringValue)
            ? ((Value)value).ListValue == null || !((Value)value).ListValue.Any()
            : value?.ToString() == "Null" ? true : string.IsNullOrEmpty(value?.ToString());
    }

    #endregion

    #region UpdateProperty-Methods

    /// <summary>
    /// Only Article elements are written, and the value is stored as its string form. Other element
    /// types are left unchanged, and newValue is expected to be non-null.
    /// </summary>
    private static void SetArticleProperties(IGraphElement businessObject, string propertyName, object? newValue)
    {
        ArgumentNullException.ThrowIfNull(businessObject);

        if (businessObject is Model.Article.Article)
        {
            businessObject.SetProperty(propertyName, newValue!.ToString(), true);
        }
    }

    /// <summary>
    /// Element types not matched by any case are ignored. For a CountAssociation only "Count" is
    /// handled: newValue's string form is parsed as an int and the article count is set through
    /// ArticleCountHelper.
    /// </summary>
    public static void SetBusinessObjectValue(IProductDefinitionGraph graph, IGraphElement businessObject,
        string propertyName, object newValue, bool changedByUser = false)
    {
        switch (businessObject)
        {
            case Option:
                SetOptionProperties(graph, businessObject, propertyName,
                newValue, changedByUser);
                break;
            case OptionValue:
                SetOptionValueProperties(graph, businessObject, propertyName,
                newValue, changedByUser);
                break;
            case Group:

                // ProductTypeInformations is a list, so it is maintained by adding entries instead
                // of being assigned.
                if (propertyName == nameof(Group.ProductTypeInformations))
                {
                    SetProductTypeInformationProperties(businessObject, newValue);
                    break;
                }
                businessObject.SetProperty(propertyName, newValue, true);
                break;
            case CountAssociation:
                var association = businessObject as CountAssociation;
                if (propertyName == "Count")
                {
                    ArticleCountHelper.SetCountByCountAssociation(graph, association!,
                    Int32.Parse(newValue.ToString()!), changedByUser, true);
                }
                break;
            case Model.Article.Article:
                SetArticleProperties(businessObject, propertyName,
                newValue);
                break;
            case NetworkInterface or NetworkPort:
                businessObject.SetProperty(propertyName, newValue, true);
                break;
            case Price:
                businessObject.SetProperty(propertyName, newValue, true);
                break;
        }
    }

    #endregion

    /// <summary>
    /// Sets the default value of an option.
    /// </summary>
    /// <param name="productDefinitionGraph">The product definition graph</param>
    /// <param name="option">the option to set its default value</param>
    public static void SetDefaultValue(
        IProductDefinitionGraph productDefinitionGraph, Option option)
    {
        // Unlike SetDefaultValueWithVisibility, this leaves Active, Visible and IsHidden of list
        // values as they are.
        if (option is not ListOptionBase)
        {
            SetDefaultValueForSimpleOption(productDefinitionGraph, option);
            return;
        }

        SetDefaultValueForListOption(productDefinitionGraph, option as ListOptionBase);
    }

    /// <summary>
    /// Article option values are selected by count rather than by flag. The count is 1 unless the
    /// owning ArticleOption has a DefaultCount above 1: DefaultCount 3 gives 3, while 0 or 1 gives
    /// 1. Other values are selected as a non-user change.
    /// </summary>
    private static void SetDefaultValue(IProductDefinitionGraph graph,
        ListOptionBase optionList, OptionValue defaultValue)
    {
        if (defaultValue is ArticleOptionValue)
        {
            var count = 1;
            var articleOption = optionList as ArticleOption;
            if ((ArticleOption)null != articleOption && articleOption.DefaultCount > 1)
            {
                count = ((ArticleOption)optionList).DefaultCount;
            }
            ArticleCountHelper.SetCountByOptionValue(graph,
            (ArticleOptionValue)defaultValue, count, false, true);
        }
        else
        {
            SetSelectedByListValue(graph, defaultValue, true,
            false);
        }
    }

    private static void SetDefaultValueForListOption(IProductDefinitionGraph productDefinitionGraph,
        ListOptionBase? optionList)
    {
        // Options belonging to a template group structure keep their state.
        if (productDefinitionGraph.IsPartOfTemplateGroupStructure(optionList))
        {
            return;
        }

        // The current non-user selection is cleared first, so only the default ends up selected.
        // For an ArticleOption this sets its count to 0.
        UnselectAllOptionValues(productDefinitionGraph, optionList, false);

        var defaultOptionValue =
            productDefinitionGraph.GetDefaultOptionValue(optionList);

        // With no default option value, the list option is left with nothing selected.
        if (defaultOptionValue == null)
        {
            return;
        }

        SetDefaultValue(productDefinitionGraph, optionList, defaultOptionValue);
    }

    private static void SetDefaultValueForSimpleOption(IProductDefinitionGraph productDefinitionGraph,
        Option option)
    {
        if (productDefinitionGraph.IsPartOfTemplateGroupStructure(option))
        {
            return;
        }

        // Number and bool options are always reset. Text and stub graphic options are reset only
        // when they carry a DefaultValue.
        if (option is OptionNumber)
        {
            ((OptionNumber)option).ResetValue();
        }

        if (option is OptionText && ((OptionText)option).DefaultValue != null)
        {
            ((OptionText)option).ResetValue();
        }

        if (option is OptionBool)
        {
            ((OptionBool)option).ResetValue();
        }

        if (option is OptionStubGraphic && ((OptionStubGraphic)option).DefaultValue != null)
        {
            ((OptionStubGraphic)option).ResetValue();
        }
    }

    /// <summary>
    /// HasFlag requires every bit of mappingMode to be set. With the default mask, an option mapped
    /// only as Family is skipped while one with both flags is reset. Options with MappingMode 0 are
    /// always reset.
    /// </summary>
    public static void SetDefaultValues(IProductDefinitionGraph productDefinitionGraph, MappingMode mappingMode = MappingMode.Family | MappingMode.MappingSource)
    {
        foreach (Option option in productDefinitionGraph.GetInputElements<Option>().ToList())
        {
            if (option.MappingMode.HasFlag(mappingMode) || option.MappingMode == 0)
            {
                SetDefaultValueWithVisibility(productDefinitionGraph, option);
            }
        }
    }

    /// <summary>
    /// Resets the user values of options in the groups below the edited element's group. The
    /// group's own options are not part of the collected groups.
    /// </summary>
    public static void SetDefaultValuesForGroupOfEditedElement(
        IProductDefinitionGraph productDefinitionGraph, InputElement? editedElement)
    {
        if (editedElement == null)
        {
            return;
        }

        Group? group = null;

        if (editedElement is Option)
        {
            group = productDefinitionGraph.GetGroup(editedElement as Option);
        }

        if (group == null && editedElement is OptionValue)
        {
            group = productDefinitionGraph.GetGroup(editedElement as OptionValue);
        }

        // Any element that is neither an Option nor an OptionValue with a group ends up here and
        // throws.
        if (group == null)
        {
            throw new Exception("Group can't be Null. An Option always has a group.");
        }

        // Direct children flagged IsSubGroup are skipped. For each remaining child, the child
        // itself and everything GetGroupsRecursive yields for it are collected.
        var childGroupsOfTypeGroup = productDefinitionGraph.GetChildrenGroups(group)
            .Where(child => !child.IsSubGroup);
        var childGroups = new List<Group>();
        foreach (var childGroup in childGroupsOfTypeGroup)
        {
            childGroups.Add(childGroup);
            childGroups.AddRange(productDefinitionGraph.GetGroupsRecursive(childGroup));
        }

        foreach (var childGroup in childGroups)
        {
            var optionsInGroup = productDefinitionGraph.GetOptionsFromGroup(childGroup);
            foreach (var optionInGroup in optionsInGroup)
            {
                SetUserValueToDefaultValue(productDefinitionGraph, optionInGroup);
            }
        }
    }

    /// <summary>
    /// Same as SetDefaultValue, but list options also get each value's Active, Visible and (for
    /// graphic areas) IsHidden restored from their Default counterparts. This happens after the
    /// default selection has been applied.
    /// </summary>
    private static void SetDefaultValueWithVisibility(IProductDefinitionGraph productDefinitionGraph,
        Option option)
    {
        if (option is not ListOptionBase)
        {
            SetDefaultValueForSimpleOption(productDefinitionGraph, option);
            return;
        }

        SetDefaultValueForListOption(productDefinitionGraph, (ListOptionBase)option);

        var optionValues = productDefinitionGraph.GetOptionValues((ListOptionBase)option);
        foreach (var value in optionValues)
        {
            value.Active = value.DefaultActive;
            value.Visible = value.DefaultVisible;

            if (value is GraphicArea)
            {
                (value as GraphicArea)!.IsHidden = (value as GraphicArea)!.DefaultIsHidden;
            }
        }
    }

    /// <summary>
    /// Picks the values to select. A Value matches list values by name (OptionListValue) or by its
    /// own Name. Any other object is compared by Equals against the list value's Value or Name.
    /// </summary>
    public static void SetListOptionByValue(IProductDefinitionGraph graph, IGraphElement businessObject,
        object? newValue, bool changedByUser)
    {
        var selectedOptionValues = new List<OptionValue>();

        // For a Value, OptionListValues match when any entry in its ListValue has the same name.
        // For example, names A and C against list values A, B and C select A and C.
        var OptionValues = graph.GetOptionValues(businessObject as ListOptionBase);

        var valueAsString = newValue as Value;

        foreach (var listOptionValue in OptionValues)
        {
            if (valueAsString is not null)
            {
                if (listOptionValue is OptionListValue)
                {
                    if (valueAsString.ListValue.Any(lv =>
                    lv.Name == ((OptionListValue)listOptionValue).Name))
                    {
                        selectedOptionValues.Add(listOptionValue);
                    }
                    continue;
                }

                if (listOptionValue.Name == valueAsString)
                {
                    selectedOptionValues.Add(listOptionValue);
                    continue;
                }
                continue;
            }

            if (listOptionValue is OptionListValue)
            {
                if (Equals(newValue, ((OptionListValue)listOptionValue).Value))
                {
                    selectedOptionValues.Add(listOptionValue);
                }
            }
            else
            {
                if (Equals(newValue, listOptionValue.Name))
                {
                    selectedOptionValues.Add(listOptionValue);
                }
            }
        }

        // The existing selection is cleared only when at least one value matched, so an unmatched
        // newValue leaves the option unchanged.
        if (selectedOptionValues.Any())
        {
            UnselectAllOptionValues(graph, businessObject as ListOptionBase,
            changedByUser);
        }

        foreach (var optionValue in selectedOptionValues)
        {
            // Matched article option values are selected with a count of 1. Others are selected
            // through the flag.
            if (optionValue is ArticleOptionValue)
            {
                ArticleCountHelper.SetCountByOptionValue(graph, optionValue as ArticleOptionValue,
                1, changedByUser, true);
            }
            else
            {
                SetSelectedByListValue(graph, optionValue, true, changedByUser);
            }
        }
    }

    private static void SetOptionProperties(IProductDefinitionGraph graph, IGraphElement businessObject,
        string propertyName, object newValue, bool changedByUser)
    {
        ArgumentNullException.ThrowIfNull(businessObject);

        // "Value" goes through SetValueProperty's type-specific handling. Every other property is
        // written directly.
        if (propertyName == nameof(Option.Value))
        {
            SetValueProperty(graph, businessObject, newValue, changedByUser);
        }
        else
        {
            businessObject.SetProperty(propertyName, newValue, true);
        }

        // For an ArticleOption, "Count" is first written as a property and then also applied
        // through ArticleCountHelper.
        if (businessObject is ArticleOption && propertyName == "Count")
        {
            ArticleCountHelper.SetCountByArticleOption(graph,
            businessObject as ArticleOption, Convert.ToInt32(newValue), changedByUser, false);
        }
    }

    /// <summary>
    /// Calling setter of Option
    /// </summary>
    /// <param name="productDefinitionGraph"></param>
    /// <param name="option"></param>
    /// <param name="newValue">Value of List for ListOptions, Assignment Text for ArticleOption</param>
    /// <param name="optionValue">ListOptionValue to set. Maybe null for ArticleOption.</param>
    /// <param name="count">Amount of assigned article for ArticleOption</param>
    /// <param name="changedByUser">signals, if change was manually done by user</param>
    public static void SetOptionValue(
        IProductDefinitionGraph productDefinitionGraph, Option option,
        object? newValue, OptionValue? optionValue = null,
        int count = 0, bool changedByUser = false)
    {
        // The option type decides how newValue, optionValue and count are used. For an OptionList,
        // newValue is unboxed as bool, so it must be a boxed bool when an OptionListValue is
        // given. Without one, all values are unselected.
        if (option is OptionList)
        {
            if (optionValue is OptionListValue)
            {
                SetBusinessObjectValue(
                    productDefinitionGraph, optionValue,
                    "Selected", (bool)newValue, changedByUser);
            }
            else
            {
                UnselectAllOptionValues(productDefinitionGraph, option as ListOptionBase,
                    changedByUser);
            }
        }
        else if (option is GraphicOption)
        {
            // A GraphicOption changes only when a GraphicArea is passed; otherwise nothing
            // happens.
            if (optionValue is GraphicArea area)
            {
                SetBusinessObjectValue(productDefinitionGraph, area, "Selected", newValue,
                    changedByUser);
            }
        }
        else if (option is ArticleOption)
        {
            // For an ArticleOption with a value, the count is set on the value's article
            // association. Without a value, the option's Count is set to 0.
            if (optionValue is ArticleOptionValue)
            {
                var association = productDefinitionGraph.GetArticleAssociation(
                (ArticleOptionValue)optionValue);

                SetBusinessObjectValue(productDefinitionGraph, association, "Count", count, changedByUser);
            }
            else
            {
                SetBusinessObjectValue(productDefinitionGraph, option, "Count",
                    0, changedByUser);
            }
        }
        else
        {
            // Any other option type has newValue written to its Value.
            SetBusinessObjectValue(productDefinitionGraph, option, "Value",
                newValue, changedByUser);
        }
    }

    private static void SetOptionValueProperties(IProductDefinitionGraph graph, IGraphElement businessObject,
        string propertyName, object? newValue, bool changedByUser)
    {
        // Rejects elements that are not OptionValues with a GraphHelperException.
        if (null == businessObject as OptionValue)
        {
            throw new GraphHelperException("listOptionValue is null");
        }
        var listOptionValue = (OptionValue)businessObject;

        if (propertyName == "Selected")
        {
            if (listOptionValue is ArticleOptionValue)
            {
                var listOption = graph.GetOption(listOptionValue);

                // i.e. single and single-count chechboxes should not be unselectable
                if ((listOption.SelectionMode == SelectionModes.Single
                     || listOption.SelectionMode == SelectionModes.SingleCount)
                    && newValue!.ToString() == Boolean.TrueString)
                {
                    ArticleCountHelper.SetCountByOptionValue(
                    graph, (ArticleOptionValue)listOptionValue, 1, changedByUser, true);
                }
                else
                {
                    SetSelectedByListValue(graph, listOptionValue, newValue,
                    changedByUser);
                }
            }
            else
            {
                SetSelectedByListValue(graph, listOptionValue, newValue, changedByUser);
            }
        }

        // Making a selected value invisible deselects it first; article values are deselected by
        // setting their count to 0. The check uses the Selected state before the property below is
        // written.
        if (propertyName == "Visible" && listOptionValue.Selected)
        {
            if (!Boolean.Parse(newValue!.ToString()!))
            {
                if (listOptionValue is ArticleOptionValue)
                {
                    ArticleCountHelper.SetCountByOptionValue(graph,
                    listOptionValue as ArticleOptionValue,
                    0, changedByUser, true);
                }
                else
                {
                    SetSelectedByListValue(graph, listOptionValue!, false, changedByUser);
                }
            }
        }

        // Hiding a selected value deselects it, always as a non-user change, even when
        // changedByUser is true.
        if (propertyName == "IsHidden" && listOptionValue.Selected)
        {
            if (Boolean.Parse(newValue!.ToString()!))
            {
                SetSelectedByListValue(graph, listOptionValue!, false, false);
            }
        }

        // After the selection logic, the raw property is also written, Selected included, unless
        // newValue is null.
        if (newValue != null)
        {
            businessObject.SetProperty(propertyName, newValue, true);
        }
    }

    /// <summary>
    /// A null newValue clears all entries. Otherwise newValue must be a Tuple of count, additional
    /// type and index. It is added only when no entry with the same three values exists, so (2,
    /// "X", null) passed twice yields one entry.
    /// </summary>
    private static void SetProductTypeInformationProperties(IGraphElement businessObject,
    object? newValue)
    {
        var group = (Group)businessObject;
        if (newValue == null)
        {
            group.ProductTypeInformations.Clear();
            return;
        }

        var tuple = (Tuple<int, string, int?>)newValue;

        var element = group.ProductTypeInformations.Any(element =>
            element.Count == tuple.Item1
            && element.AdditionalType == tuple.Item2
            && element.Index == tuple.Item3);


        if (!element)
        {
            group.ProductTypeInformations.Add(new Model.Structure.ProductTypeInformation(
            businessObject.Id, tuple.Item1, tuple.Item2, tuple.Item3));
        }
    }

    /// <summary>
    /// Selection is decided by newValue's string form: a bool or the string "True" selects and
    /// "False" deselects. Any other text, such as "true", changes nothing beyond the
    /// single-selection clearing below. A null listValue is a no-op.
    /// </summary>
    public static void SetSelectedByListValue(
        IProductDefinitionGraph graph, OptionValue listValue,
        object? newValue, bool changedByUser)
    {
        if (listValue == null)
        {
            return;
        }

        var option = graph.GetOption(listValue);

        // In single selection, every value of the option is deselected first. A user change clears
        // UserSelected, UserValues and Values. A system change clears Selected and Values but
        // keeps UserValues.
        if (option.IsSingleSelection())
        {
            var optionValues = graph.GetOptionValues(option);
            if (changedByUser)
            {
                optionValues.ForEach(value => value.UserSelected = false);
                option.UserValues.Clear();
                option.Values.Clear();
            }
            else
            {
                optionValues.ForEach(value => value.Selected = false);
                option.Values.Clear();
            }
        }

        // A null newValue empties Values and returns, after any single-selection clearing above.
        if (newValue == null)
        {
            option.Values.Clear();
            return;
        }

        // Selecting also sets the option's Value, or UserValue for a user change, from the list
        // value.
        if (newValue!.ToString() == bool.TrueString)
        {
            if (changedByUser)
            {
                listValue.UserSelected = true;
                option.UserValue = (Value)listValue;
            }
            else
            {
                listValue.Selected = true;
                option.Value = (Value)listValue;
            }
        }
        else if (newValue!.ToString() == bool.FalseString)
        {
            if (changedByUser)
            {
                listValue.UserSelected = false;
            }
            else
            {
                listValue.Selected = false;
            }

            // In multi selection, the deselected value is also removed from Values, and from
            // UserValues when the user changed it.
            if (!option.IsSingleSelection())
            {
                if (changedByUser)
                {
                    option.UserValues.Remove(listValue);
                }

                option.Values.Remove(listValue);
            }
        }
    }

    /// <summary>
    /// Simple options get ResetUserValue, and other non-list types are left unchanged. List options
    /// have both the user and the system selection cleared, then the default is applied as a
    /// non-user change through the same path as SetDefaultValue.
    /// </summary>
    public static void SetUserValueToDefaultValue(IProductDefinitionGraph productDefinitionGraph, Option option)
    {
        if (productDefinitionGraph.IsPartOfTemplateGroupStructure(option))
        {
            return;
        }

        var listOption = option as ListOptionBase;

        if (listOption == null)
        {
            if (option is OptionNumber number)
            {
                number.ResetUserValue();
                return;
            }
            if (option is OptionText text)
            {
                text.ResetUserValue();
                return;
            }
            if (option is OptionBool trueFalse)
            {
                trueFalse.ResetUserValue();
                return;
            }
            if (option is OptionStubGraphic graphic)
            {
                graphic.ResetUserValue();
                return;
            }
            return;
        }

        UnselectAllOptionValues(productDefinitionGraph, listOption, true);
        UnselectAllOptionValues(productDefinitionGraph, listOption, false);

        var defaultOptionValue = productDefinitionGraph.GetDefaultOptionValue(listOption);

        if (defaultOptionValue == null)
        {
            return;
        }

        SetDefaultValue(productDefinitionGraph, listOption, defaultOptionValue);
    }

    /// <summary>
    /// Replaces an operand's value by what an invisible element contributes. "Selected" and
    /// "Visible" become false. For "Value", value must be non-null: bool-like text and "Null"
    /// become "Null"; numbers become 0 unless the target is a list option; everything else becomes
    /// an empty string. For example, "3.5" on a number option gives 0, but on a list option gives
    /// "".
    /// </summary>
    public static void SetValueToInvisibleValue(
        ref object? value, CacheOperand caOperand)
    {
        var key = caOperand.Operand.Key;

        if (key == "Selected" || key == "Visible")
        {
            value = false;
        }
        if (key == "Value")
        {
            var stringValue = value.ToString();
            if (stringValue == Boolean.TrueString ||
                stringValue == Boolean.FalseString ||
                stringValue == "Null")
            {
                value = "Null";
            }
            else if (DoubleValueHelper.IsDouble(value!)
                && caOperand.Operand.Target is not ListOptionBase)
            {
                value = 0;
            }
            else
            {
                value = string.Empty;
            }
        }
    }

    /// <summary>
    /// A non-empty value selects list entries by value or is stored as an invariant-culture string,
    /// so the double 1.5 becomes "1.5" under any current culture. An empty or null value gives "0"
    /// for numbers and "Null" for bools, clears list options and gives an empty string otherwise.
    /// businessObject must be an Option for the final UserValue copy.
    /// </summary>
    private static void SetValueProperty(IProductDefinitionGraph graph, IGraphElement businessObject, object? newValue, bool changedByUser)
    {
        if (!String.IsNullOrEmpty(newValue?.ToString()))
        {
            if (businessObject is ListOptionBase)
            {
                SetListOptionByValue(graph, businessObject, newValue, changedByUser);
            }
            else
            {
                businessObject.SetProperty(nameof(Option.Value),
                Convert.ToString(newValue, System.Globalization.CultureInfo.InvariantCulture),
                true);
            }
        }
        else if (businessObject is OptionNumber)
        {
            businessObject.SetProperty(nameof(Option.Value), "0", true);
        }
        else if (businessObject is OptionBool)
        {
            businessObject.SetProperty(nameof(Option.Value), "Null", true);
        }
        else if (businessObject is ListOptionBase)
        {
            UnselectAllOptionValues(graph, (ListOptionBase)businessObject, changedByUser);
        }
        else
        {
            businessObject.SetProperty(nameof(Option.Value), String.Empty, true);
        }

        // A user change mirrors the resulting Value into UserValue.
        if (changedByUser)
        {
            ((Option)businessObject).UserValue = ((Option)businessObject).Value;
        }
    }

    /// <summary>
    /// Article options are cleared by setting their count to 0 and return early, so
    /// EmptyUserSelection is not set for them. Other list options have every value deselected one
    /// by one, and a user change also marks EmptyUserSelection.
    /// </summary>
    public static void UnselectAllOptionValues(
        IProductDefinitionGraph graph, ListOptionBase option, bool changedByUser)
    {
        if (option is ArticleOption)
        {
            ArticleCountHelper.SetCountByArticleOption(graph,
                (ArticleOption)option, 0, changedByUser, false);
            return;
        }
        graph.GetOptionValues(option).ForEach(val =>
            SetSelectedByListValue(graph, val, false,
                                   changedByUser));

        if (changedByUser)
        {
            option.EmptyUserSelection = true;
        }
    }
}
