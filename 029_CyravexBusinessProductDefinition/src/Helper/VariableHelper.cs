/*
 * Uses reflection to pick the public properties of an object that are offered as variables for an
 * operand region and product level. A property is kept only if it has a VariableAttribute whose
 * region and level fit and the option and group rules do not hide it. The result is a new list,
 * which is empty for a null object.
 */
using System.Reflection;
using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Business.ProductDefinition.Helper;

public static class VariableHelper
{
    public static IEnumerable<PropertyInfo> GetVariablesFromObject(object obj, OperandRegions currentOperandRegion, ProductLevels currentLevel)
    {
        var variables = new List<PropertyInfo>();
        if (obj is null)
        {
            return variables;
        }

        var type = obj.GetType();
        // For a generic object such as a List of Group, the properties come from its first type
        // argument, while the option and group checks below still test the object itself.
        if (type.IsGenericType)
        {
            type = obj.GetType().GetGenericArguments().FirstOrDefault();
        }

        if (type is null)
        {
            return variables;
        }

        var properties = type.GetProperties();

        // filter
        foreach (var propertyInfo in properties)
        {
            if (currentOperandRegion == OperandRegions.ProductType && !CanIncludeOption(obj, propertyInfo))
                continue;

            if (obj is Group @group &&
                !CanIncludeGroupProperty(currentOperandRegion, @group, propertyInfo))
                continue;

            var attribute = propertyInfo.GetCustomAttributes(typeof(VariableAttribute), true).FirstOrDefault();
            if (attribute is not VariableAttribute variableAttribute ||
                !CanIncludeAttribute(currentOperandRegion, currentLevel, variableAttribute))
                continue;

            variables.Add(propertyInfo);
        }

        return variables;
    }

    /// <summary>
    /// Hides Count on multi-count option lists; it is applied only in the ProductType region.
    /// </summary>
    private static bool CanIncludeOption(object obj, PropertyInfo propertyInfo)
    {
        if (obj is OptionList list && list.SelectionMode == SelectionModes.MultiCount &&
                   propertyInfo.Name == "Count")
            return false;

        return true;
    }

    /// <summary>
    /// If region and level are both set, both must match. If only one is set, that one must match.
    /// If neither is set, the property is included unless the region is ProductType. For example,
    /// region ProductType with the level unset matches in the ProductType region at any level.
    /// </summary>
    private static bool CanIncludeAttribute(OperandRegions currentOperandRegion, ProductLevels currentLevel, VariableAttribute attribute)
    {
        var include = false;

        if (attribute.OperandRegion != null && attribute.ProductLevel != null)
        {
            include = attribute.OperandRegion == currentOperandRegion &&
                      attribute.ProductLevel == currentLevel;
        }
        else
        {
            if (attribute.OperandRegion != null && attribute.OperandRegion == currentOperandRegion)
            {
                include = true;
            }

            if (attribute.ProductLevel != null && attribute.ProductLevel == currentLevel)
            {
                include = true;
            }

            if (attribute.ProductLevel == null && attribute.OperandRegion == null && currentOperandRegion != OperandRegions.ProductType)
            {
                include = true;
            }
        }

        return include;
    }

    /// <summary>
    /// Count is only offered for template groups, and a product-type group exposes
    /// ProductTypeInformations and AdditionalType only in the ProductType region.
    /// </summary>
    private static bool CanIncludeGroupProperty(OperandRegions currentOperandRegion, Group groupObject, PropertyInfo propertyInfo)
    {
        if (!groupObject.Template && propertyInfo.Name == "Count")
            return false;

        if (groupObject.ProductType)
        {
            if (propertyInfo.Name == "ProductTypeInformations" ||
                propertyInfo.Name == "AdditionalType")
            {
                if (currentOperandRegion != OperandRegions.ProductType)
                    return false;
            }
        }

        return true;
    }
}
