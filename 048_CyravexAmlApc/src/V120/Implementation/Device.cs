/*
 * Models a V120 device that derives from the common model base rather than from a V100 type. The
 * constructor sets up empty attribute and child arrays and one supported role class. Three string
 * properties read and write named attributes.
 */
using System;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V120.Implementation;

[ApcVersion(ApcVersion.V120)]
[RefRoleClass("AutomationProjectConfigurationRoleClassLib/Device")]
internal class Device : AutomationMlModelBase, Interface.IDevice
{
    public Device()
    {
        Attribute = Array.Empty<AttributeType>();

        // Declares exactly one supported role class, using the same path as the RefRoleClass
        // attribute.
        SupportedRoleClass = new[]
        {
            new SystemUnitClassTypeSupportedRoleClass
            {
                RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/Device"
            }
        };
        InternalElement = Array.Empty<InternalElementType>();
    }

    [XmlIgnore]
    public string? Manufacturer
    {
        get => TryGetAttributeValue("Manufacturer");
        set => SetAttributeValue("Manufacturer", value);
    }

    [XmlIgnore]
    public string? Comment
    {
        get => TryGetAttributeValue("Comment");
        set => SetAttributeValue("Comment", value);
    }

    [XmlIgnore]
    public string? TypeIdentifier
    {
        get => TryGetAttributeValue("TypeIdentifier");
        set => SetAttributeValue("TypeIdentifier", value);
    }
}
