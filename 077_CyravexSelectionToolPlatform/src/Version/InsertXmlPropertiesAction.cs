// Missing from the first commit: inserts properties into the graph XML elements at a location (InsertXmlPropertiesPatch's action).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Graph;
using Cyravex.Undo;
using System.Xml.XPath;

namespace Cyravex.SelectionTool.Platform.Version;

public class InsertXmlPropertiesAction : IPatchAddAction<XElement, string, IEnumerable<KeyValuePair<string, object>>>
{
    /// <summary>
    /// Adds each property to every element at the target location (XPath); an element that already has a property
    /// with that key keeps it.
    /// </summary>
    public XElement Execute(AbstractPatch<XElement> patch, string location, IEnumerable<KeyValuePair<string, object>> value)
    {
        ArgumentNullException.ThrowIfNull(patch, nameof(patch));

        foreach (var node in XmlPropertiesNodes.Select(patch.Value, location))
        {
            var propertiesElement = node.Element(XElementHelper.Properties);

            if (propertiesElement == null)
            {
                propertiesElement = new XElement(XElementHelper.Properties);
                node.Add(propertiesElement);
            }

            foreach (var property in value.Where(p => node.GetProperties().All(existing => existing.GetPropertyKey() != p.Key)))
            {
                propertiesElement.Add(XElementHelper.CreateProperty(property.Key, property.Value));
            }
        }

        return patch.Value;
    }
}

/// <summary>
/// The elements that the property patches work on: the target location is an XPath, as in 047's element patches.
/// </summary>
internal static class XmlPropertiesNodes
{
    public static List<XElement> Select(XElement root, string location)
    {
        if (string.IsNullOrEmpty(location))
            throw new ArgumentNullException(nameof(location));

        return root.XPathSelectElements(location).ToList();
    }
}
