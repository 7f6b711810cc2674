/*
 * Rewrites property values on graph node elements in a patch's XML. Execute takes all node
 * descendants when location is null or empty, otherwise those that
 * XmlHelper.GetAttributeFromElement accepts for the Type attribute and location. It sets newValue
 * on the first value child of every property whose value equals oldValue, and the null-conditional
 * call skips properties without a value child.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Graph;
using Cyravex.Undo;
using Cyravex.Xml;

namespace Cyravex.SelectionTool.Platform.Version;

/// <summary>
///     Action which replaces the value in a property
/// </summary>
public class ReplacePropertyValueAction : IPatchReplaceAction<XElement, string, string> {
    #region IPatchReplaceAction<XElement,string,string> Members

    public XElement Execute(AbstractPatch<XElement> patch, string location, string oldValue, string newValue) {
        ArgumentNullException.ThrowIfNull(patch, nameof(patch));

        var nodes = string.IsNullOrEmpty(location) ? patch.Value.Descendants("node") : patch.Value.Descendants("node")
                                                                                            .Where(e => null != XmlHelper.GetAttributeFromElement(e, "Type", location));

        foreach (var node in nodes)
            foreach (var property in node.GetProperties()
                                         .Where(p => TiaXmlHelper.GetPropertyValue(p) == oldValue))
                property.Elements("value")
                        .FirstOrDefault()
                        ?.SetValue(newValue);


        return patch.Value;
    }

    #endregion
}
