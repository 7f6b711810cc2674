/*
 * Adds device-item data to the V100 communication interface. String properties map directly onto
 * named attributes. InstallationDate and DeviceItemTypeCustomized parse the stored text on every
 * get. A value that is absent reads as null, and text that cannot be parsed throws
 * FormatException.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V120.Implementation;

/// <summary>
/// Version 1.2.0 communication interface; the device item properties are stored in this element's
/// attributes, as in the 1.2.0 DeviceItem.
/// </summary>
[ApcVersion(ApcVersion.V120)]
internal class CommunicationInterface : V100.Implementation.CommunicationInterface, Interface.ICommunicationInterface
{
    [XmlIgnore]
    public string? Type
    {
        get => TryGetAttributeValue("Type");
        set => SetAttributeValue("Type", value);
    }

    [XmlIgnore]
    public DateTime? InstallationDate
    {
        get
        {
            string? stringValue = TryGetAttributeValue("InstallationDate");

            // An absent attribute means no date was set, so the getter reports null rather than an
            // error.
            if (stringValue is null)
            {
                return null;
            }

            // DateTime.TryParse follows the current culture's rules. If parsing fails, the getter
            // throws a FormatException that names the bad text instead of returning null.
            if (!DateTime.TryParse(stringValue, out var dateTimeValue))
            {
                throw new FormatException($"Value {stringValue} has no valid date/time format.");
            }

            return dateTimeValue;
        }
        set => SetAttributeValue("InstallationDate", value);
    }

    [XmlIgnore]
    public bool? DeviceItemTypeCustomized
    {
        get
        {
            // The flag is a Customized sub-attribute nested under DeviceItemType. The
            // null-conditional means a missing parent and a missing child both return null.
            var attribute = TryGetAttribute("DeviceItemType")
                ?.Attributes.FirstOrDefault(a => a.Name == "Customized");
            if(attribute is null)
            {
                return null;
            }
            
            // The value is turned into text before parsing, so "True" or "false" parse, while text
            // such as "1" or "yes" throws.
            if (!bool.TryParse(attribute.Value.ToString(), out var result))
            {
                throw new FormatException($"Value {attribute.Value} has no valid boolean format.");
            }
            
            return result;
        }
        set
        {
            // Unlike the getter, the setter needs DeviceItemType to exist already. It throws
            // ArgumentException when that attribute is absent and does not create it.
            var attribute = TryGetAttribute("DeviceItemType");
            if(attribute is null)
            {
                throw new ArgumentException("Attribut DeviceItemType was not found.");
            }
            
            var subAttribute = attribute.Attributes.FirstOrDefault(a => a.Name == "Customized");
            // An existing Customized entry is overwritten in place, so repeated sets do not add a
            // second one.
            if(subAttribute is not null)
            {
                subAttribute.Value = value;
            }
            else
            {
                attribute.AddAttribute("Customized", value);
            }
        }
    }

    [XmlIgnore]
    public string? Manufacturer
    {
        get => TryGetAttributeValue("Manufacturer");
        set => SetAttributeValue("Manufacturer", value);
    }

    [XmlIgnore]
    public string? ProductDesignationIec
    {
        // The stored name contains a space and must be written exactly like this to match.
        get => TryGetAttributeValue("ProductDesignation IEC");
        set => SetAttributeValue("ProductDesignation IEC", value);
    }
}
