/*
 * Produces the empty root configuration element, passing the namespace choice on to
 * CreateXElement.
 */
using System.Xml.Linq;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;

public class IndustryConfigurationElement : BaseIndustryConfigurationElement
{
    public override XElement ToXElement(bool includeNamespaceAttribute = false)
    {
        return CreateXElement(Xml.Elements.SiemensIndustryConfiguration, includeNamespaceAttribute);
    }

    public struct Xml
    {
        public struct Elements
        {
            public const string SiemensIndustryConfiguration = "siemensIndustryConfiguration";
        }
    }
}
