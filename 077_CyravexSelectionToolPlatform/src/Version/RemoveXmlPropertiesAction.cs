// Missing from the first commit: removes properties from the graph XML elements at a location (the undo of InsertXmlPropertiesAction).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Graph;
using Cyravex.Undo;

namespace Cyravex.SelectionTool.Platform.Version;

public class RemoveXmlPropertiesAction : IPatchRemoveAction<XElement, string, IEnumerable<KeyValuePair<string, object>>>
{
    public XElement Execute(AbstractPatch<XElement> patch, string location, IEnumerable<KeyValuePair<string, object>> value)
    {
        ArgumentNullException.ThrowIfNull(patch, nameof(patch));

        var keys = new HashSet<string>(value.Select(p => p.Key));

        foreach (var node in XmlPropertiesNodes.Select(patch.Value, location))
        {
            foreach (var property in node.GetProperties().Where(p => keys.Contains(p.GetPropertyKey())).ToList())
            {
                property.Remove();
            }
        }

        return patch.Value;
    }
}
