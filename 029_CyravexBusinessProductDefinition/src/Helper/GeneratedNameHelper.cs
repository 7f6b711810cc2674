/*
 * Builds names for product-definition elements. Unique names come from appending asterisks until
 * no element in the given collection has that name. Option names are derived from free user text.
 * Callers pass the current collection on every call, and nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Business.ProductDefinition.Helper;

public static class GeneratedNameHelper
{
    public static string CheckAndGenerateUniqueName(Type businessObjectType, IEnumerable<InputElement> inputElements)
    {
        var businessObjectInitialName = businessObjectType.Name;
        // Listing the elements once stops a lazy sequence from being enumerated again on each loop
        // pass; with "Product" and "Product*" taken, the result is "Product**".
        var inputElementList = inputElements as IList<InputElement> ?? inputElements.ToList();
        while (inputElementList.Any(inputElement => inputElement.Name == businessObjectInitialName))
        {
            businessObjectInitialName += "*";
        }

        return businessObjectInitialName;
    }

    public static string CheckAndGenerateUniqueName(string preferredName, IEnumerable<InputElement> inputElements)
    {
        var businessObjectInitialName = preferredName;
        var inputElementList = inputElements as IList<InputElement> ?? inputElements.ToList();
        while (inputElementList.Any(inputElement => inputElement.Name == businessObjectInitialName))
        {
            businessObjectInitialName += "*";
        }

        return businessObjectInitialName;
    }


    public static string CreateOptionNameFromUserText(string userText)
    {
        var ci = new CultureInfo("en-US", false);
        // Title-casing, then XML-escaping, then collapsing each non-alphanumeric run to "__" turns
        // "a & b" into "A &amp; B" and then "A__amp__B".
        var userTextFormatted = SecurityElement.Escape(ci.TextInfo.ToTitleCase(userText));
        var nameText = Regex.Replace(userTextFormatted, "[^A-Za-z0-9]+", "__").RemoveWhiteSpace();
        return nameText;
    }

    public static string GenerateAutoConditionedActionName(
        IEnumerable<ConditionedAction> existingConditionedActions, string baseName)
    {
        // With two existing actions and base "Rule" this gives "Rule.3", and asterisks are added
        // only if that name is already taken.
        var count = existingConditionedActions.Count() + 1;
        var businessObjectInitialName = baseName + "." + count;
        var existingConditionedActionList =
            existingConditionedActions as IList<ConditionedAction> ?? existingConditionedActions.ToList();
        while (existingConditionedActionList.Any(inputElement => inputElement.Name == businessObjectInitialName))
        {
            businessObjectInitialName += "*";
        }

        return businessObjectInitialName;
    }
}
