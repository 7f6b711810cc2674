/*
 * Represents a V130 device as an AutomationML element, storing manufacturer, comment and type
 * identifier as named attributes. The constructor gives it an empty attribute list, an empty child
 * element list and exactly one supported role class that points to the device role. A new device
 * therefore carries its role before any property is set.
 */
using System;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V130.Implementation;

[RefRoleClass("AutomationProjectConfigurationRoleClassLib/Device")]
[ApcVersion(ApcVersion.V130)]
internal class Device : AutomationMlModelBase, IDevice
{
    public Device()
    {
        Attribute = [];
        SupportedRoleClass =
        [
            new SystemUnitClassTypeSupportedRoleClass
            {
                RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/Device"
            }
        ];
        InternalElement = [];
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
