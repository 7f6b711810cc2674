/*
 * Backs model classes with a CAEX InternalElementType, reading and writing its Attribute array by
 * name and exposing attributes, children and links through IModelBase. Writes copy the array into
 * a list, edit the list and assign a new array back. Reads reduce values held as XmlNode sequences
 * to the first node's Value. Elements and InternalLinks use as-casts, so entries of other types
 * appear as null entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.Common;

public class AutomationMlModelBase : InternalElementType, IModelBase
{

    /// <summary>
    /// Removes only the first attribute whose Name matches; a name that is not present leaves
    /// Attribute as it was.
    /// </summary>
    protected void ClearAttribute(string attributeName)
    {
        var attributeList = Attribute.ToList();

        var attribute = attributeList.FirstOrDefault(attr => attr.Name == attributeName);
        if (attribute == null)
            return;

        attributeList.Remove(attribute);
        Attribute = attributeList.ToArray();
    }

    /// <summary>
    /// Returns the Value of the first XmlNode when the value is such a sequence (null for an empty
    /// sequence), otherwise the value's ToString text.
    /// </summary>
    protected string? GetStringValueFromXmlNode(object attributeValue)
    {
        if (attributeValue is System.Collections.Generic.IEnumerable<System.Xml.XmlNode> xmlNodeEnumerable)
        {
            return xmlNodeEnumerable.FirstOrDefault()?.Value;
        }
        return attributeValue.ToString();
    }

    protected virtual void SetAttributeValue(string attributeName, object? value)
    {
        if(string.IsNullOrEmpty(attributeName)) 
            throw new ArgumentNullException(nameof(attributeName));

        // A null value changes nothing; an attribute is removed only through ClearAttribute.
        if (value == null)
            return;

        var attributeList = Attribute.ToList();

        var attribute = attributeList.FirstOrDefault(attr => attr.Name == attributeName);
        // This runs before the list is changed, so an unsupported value type throws and Attribute
        // stays as it was.
        var attributeDataType = value.GetAttributeDataType();

        if (attribute == null)
        {
            attributeList.Add(new AttributeType
                              {
                                  Name = attributeName,
                                  Value = ConvertAttributeValue(value),
                                  AttributeDataType = attributeDataType
                              });
        }
        else
        {
            // Only the first match is updated; here Value keeps the object itself rather than the
            // ConvertAttributeValue text used for a new entry.
            attribute.Name = attributeName;
            attribute.Value = value;
            attribute.AttributeDataType = attributeDataType;
        }

        Attribute = attributeList.ToArray();
    }

    /// <summary>
    /// DateTime values keep full tick precision, with seven fractional-second digits; any other
    /// value falls back to its ToString text.
    /// </summary>
    internal string ConvertAttributeValue(object? value)
    {
        if (value is DateTime dateTime)
        {
            return Convert.ToDateTime(dateTime).ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ");
        }

        return value.ToString();
    }

    protected IAttribute? TryGetAttribute(string attributeName)
    {
        var attribute = Attribute?.FirstOrDefault(attr => attr?.Name == attributeName);

        if (attribute == null)
            return null;

        var name = attribute.Name;
        var value = attribute.Value;

        return value is IEnumerable<System.Xml.XmlNode>
            ? new Attribute(attribute) { Name = name, Value = (value as IEnumerable<System.Xml.XmlNode>)?.FirstOrDefault()?.Value }
            : new Attribute(attribute) { Name = name, Value = value };
    }

    /// <summary>
    /// TryGetAttributeValue tries to get the value of a given attribute name.
    /// </summary>
    protected string? TryGetAttributeValue(string attributeName)
    {
        if (string.IsNullOrEmpty(attributeName))
                throw new ArgumentNullException(nameof(attributeName));

        var attrType = Attribute?.FirstOrDefault(attr => attr?.Name == attributeName);

        if (attrType == null)
            return null;

        var value = GetStringValueFromXmlNode(attrType.Value);
        return value;
    }

    /// <inheritdoc />
    public IEnumerable<IAttribute> Attributes => 
        Attribute == null ? 
            Enumerable.Empty<IAttribute>() : 
            Attribute.Map();

    /// <inheritdoc />
    public IEnumerable<IModelBase> Elements => 
        InternalElement
        ?.Select(internalElementType => internalElementType as AutomationMlModelBase)
        ?? Enumerable.Empty<AutomationMlModelBase>();

    /// <inheritdoc />
    public IEnumerable<IInternalLink> InternalLinks =>
        InternalLink
            ?.Select(internalLink => internalLink as IInternalLink) 
        ?? Enumerable.Empty<IInternalLink>();
}
