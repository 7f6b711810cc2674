/*
 * Lazily turns each CAEX AttributeType into an IAttribute wrapper. A value held as an XmlNode
 * sequence is replaced by the first node's Value, or by null when the sequence is empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.Common.Extensions;

internal static class AttributeTypeCollectionExtensions
{
    public static IEnumerable<IAttribute> Map(this AttributeType[] attribute)
    {
        foreach (var attr in attribute)
        {
            var name = attr.Name;
            var value = attr.Value;

            yield return value is IEnumerable<XmlNode>
                ? new Attribute(attr) { Name = name, Value = (value as IEnumerable<XmlNode>)?.FirstOrDefault()?.Value }
                : new Attribute(attr) { Name = name, Value = value };
        }
    }
}
