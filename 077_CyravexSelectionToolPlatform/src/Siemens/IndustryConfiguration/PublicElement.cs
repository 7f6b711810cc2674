// Missing from the first commit: the public part of an industry configuration document (the component groups that everyone may read).
using System.Xml.Linq;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;

public class PublicElement : BaseIndustryConfigurationElement
{
    public override XElement ToXElement(bool includeNamespaceAttribute = false)
    {
        return CreateXElement(Xml.Elements.Public, includeNamespaceAttribute);
    }

    public struct Xml
    {
        public struct Elements
        {
            public const string Public = "public";
        }
    }
}
