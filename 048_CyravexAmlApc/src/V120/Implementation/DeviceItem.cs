/*
 * Adds V120 device-item data to the V100 device item and keeps each value in a named attribute of
 * the element. The date and flag getters parse the stored text on every read. They return null
 * when nothing is stored and throw FormatException for text that does not parse. The flag sits one
 * level down, as a Customized sub-attribute of DeviceItemType.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V120.Implementation;

[ApcVersion(ApcVersion.V120)]
internal class DeviceItem : V100.Implementation.DeviceItem, Interface.IDeviceItem
{
    [XmlIgnore]
    public DateTime? InstallationDate
    {
        get
        {
            string? stringValue = TryGetAttributeValue("InstallationDate");

            // A null string means the attribute is absent, which maps to a null date.
            if (stringValue is null)
            {
                return null;
            }

            // Text that does not parse, such as "soon", throws rather than returning null, so code
            // reading foreign data should expect FormatException.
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
            // A missing DeviceItemType and a DeviceItemType without a Customized child both return
            // null.
            var attribute = TryGetAttribute("DeviceItemType")
                ?.Attributes.FirstOrDefault(a => a.Name == "Customized");
            if(attribute is null)
            {
                return null;
            }
            
            // The stored value is converted with ToString, so only text that bool.TryParse
            // accepts, such as "True" or "false", avoids the exception.
            if (!bool.TryParse(attribute.Value.ToString(), out var result))
            {
                throw new FormatException($"Value {attribute.Value} has no valid boolean format.");
            }
            
            return result;
        }
        set
        {
            // Setting requires the DeviceItemType attribute to exist already. Only its Customized
            // child is created on demand.
            var attribute = TryGetAttribute("DeviceItemType");
            if(attribute is null)
            {
                throw new ArgumentException("Attribut DeviceItemType was not found.");
            }
            
            // The first Customized child is updated, so a second set reuses it rather than adding
            // another.
            var subAttribute = attribute.Attributes.FirstOrDefault(a => a.Name == "Customized");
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
        // The attribute name has a space in it and must match exactly.
        get => TryGetAttributeValue("ProductDesignation IEC");
        set => SetAttributeValue("ProductDesignation IEC", value);
    }
}
