/*
 * Renames or deletes properties on graph node elements in a patch's XML. Execute selects node
 * descendants, optionally narrowed by location, and handles each property whose key equals
 * oldValue. It rewrites that property's first key child to newValue or, when newValue is null,
 * removes the property. A property without a key child is left as it is.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Graph;
using Cyravex.Undo;
using Cyravex.Xml;

namespace Cyravex.SelectionTool.Platform.Version;

/// <summary>
///     Action which replaces the key in a property
/// </summary>
public class ReplacePropertyKeyAction : IPatchReplaceAction<XElement, string, string> {
    #region IPatchReplaceAction<XElement,string,string> Members

    public XElement Execute(AbstractPatch<XElement> patch, string location, string oldValue, string newValue) {
        ArgumentNullException.ThrowIfNull(patch, nameof(patch));

        var nodes = string.IsNullOrEmpty(location) ? patch.Value.Descendants("node") : patch.Value.Descendants("node")
                                                                                            .Where(e => null != XmlHelper.GetAttributeFromElement(e, "Type", location));

        // Matching properties are copied with ToList before the loop body runs, so removing one
        // does not disturb a lazy query still walking the node's children.
        foreach (var node in nodes)
            foreach (var property in node.GetProperties()
                                         .Where(p => p.GetPropertyKey() == oldValue)
                                         .ToList())
                if (newValue == null)
                    property.Remove();
                else {
                    var childElement = property.Elements("key")
                                               .FirstOrDefault();

                    if (childElement != null)
                        childElement.Value = newValue;
                }

        return patch.Value;
    }

    #endregion
}
