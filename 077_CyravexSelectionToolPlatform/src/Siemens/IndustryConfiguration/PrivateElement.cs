// Missing from the first commit: the private part of an industry configuration document, which holds the saved solution graph.
using System.Xml.Linq;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;

public class PrivateElement : BaseIndustryConfigurationElement
{
    public PrivateElement(SaveDataElement saveData)
    {
        SaveData = saveData;
    }

    public SaveDataElement SaveData { get; }

    public override XElement ToXElement(bool includeNamespaceAttribute = false)
    {
        var element = CreateXElement(Xml.Elements.Private, includeNamespaceAttribute);
        if (SaveData != null)
        {
            SaveData.SetNamespace(NamespacePrefix, Namespace);
            element.Add(SaveData.ToXElement());
        }

        return element;
    }

    public struct Xml
    {
        public struct Elements
        {
            public const string Private = "private";
        }
    }
}
