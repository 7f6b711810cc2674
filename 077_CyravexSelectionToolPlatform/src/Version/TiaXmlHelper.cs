// Missing from the first commit: reads the version of a .tia file and the value of a graph property element for the version patches.
using System.Xml.Linq;
using Cyravex.Graph;
using TiaXml = Cyravex.Business.SelectionTool.Serialization.Xml;

namespace Cyravex.SelectionTool.Platform.Version;

public static class TiaXmlHelper
{
    /// <summary>
    /// The Version attribute of the file's root element, or null for a file without one.
    /// </summary>
    public static string GetVersion(XElement root)
    {
        return root.Attribute(TiaXml.Attributes.Version)?.Value;
    }

    /// <summary>
    /// The text of the value element of a property element, or null when it has no value.
    /// </summary>
    public static string GetPropertyValue(XElement property)
    {
        return property.Element(XElementHelper.Value)?.Value;
    }
}
