// Name filter for texts that the AutomationML export writes as element names (written from its callers in V110-V140).
using System.Linq;
using System.Xml;

namespace Cyravex.SelectionTool.Platform.AutomationMl.Model;

public static class AutomationMlEncoding
{
    /// <summary>
    /// A catalog text becomes a module name: characters that an XML document cannot hold and line
    /// breaks are dropped, surrounding blanks trimmed.
    /// </summary>
    public static string FilterModuleName(string text) =>
        new string(text.Where(c => XmlConvert.IsXmlChar(c) && !char.IsControl(c)).ToArray()).Trim();
}
