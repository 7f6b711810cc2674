/*
 * Writes a componentGroup element whose description attribute appears only when the description is
 * non-empty. Accessories is kept as a known description value.
 */
using System.Diagnostics;
using System.Xml.Linq;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;

[DebuggerDisplay("Description={Description}")]
public class ComponentGroupElement : BaseIndustryConfigurationElement
{

    public string Description
    {
        get;
        set;
    }

    /// <summary>
    /// A null or empty description yields a bare componentGroup element with no attributes.
    /// </summary>
    public override XElement ToXElement(bool includeNamespaceAttribute = false)
    {
        var componentGroup = CreateXElement(Xml.Elements.ComponentGroup, includeNamespaceAttribute);

        if (!string.IsNullOrEmpty(Description))
        {
            componentGroup.Add(new XAttribute(Xml.Attributes.Description, Description));
        }

        return componentGroup;
    }

    public struct Xml
    {
        public struct Attributes
        {
            public const string Description = "description";
        }

        public struct AttributeValues
        {
            public const string Accessories = "Accessories";
        }

        public struct Elements
        {
            public const string ComponentGroup = "componentGroup";
        }
    }
}
