/*
 * V140 device item that adds installation date, customized flag, manufacturer and IEC product
 * designation to the V100 item, with each value kept in the element's attributes. Reads return
 * null when the attribute is absent and throw FormatException when the stored text cannot be
 * parsed. The V140 communication interface and port types forward their device item properties to
 * an instance of this class.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;

namespace Cyravex.Aml.Apc.V140.Implementation;

[ApcVersion(ApcVersion.V140)]
internal class DeviceItem : Apc.V100.Implementation.DeviceItem, Interface.IDeviceItem
{
    [XmlIgnore]
    public DateTime? InstallationDate
    {
        get
        {
            var value = TryGetAttributeValue("InstallationDate");
            if (value is null) return null;
            // Parsing uses the current culture, so a date written under one regional setting may
            // fail or parse differently under another.
            if (!DateTime.TryParse(value, out var dateInstallation))
                throw new FormatException("Value " + value + " has no valid date/time format.");
            return dateInstallation;
        }
        set => SetAttributeValue("InstallationDate", value);
    }

    [XmlIgnore]
    public bool? DeviceItemTypeCustomized
    {
        get
        {
            var deviceItemType = TryGetAttribute("DeviceItemType");
            var customized = deviceItemType?.Attributes.FirstOrDefault(a => a.Name == "Customized");
            if (customized is null) return null;
            // Only True or False parse, in any letter case; text such as 1 raises FormatException
            // instead of returning null.
            if (!bool.TryParse(customized.Value.ToString(), out var value))
                throw new FormatException($"Value {customized.Value} has no valid boolean format.");
            return value;
        }
        set
        {
            var deviceItemType = TryGetAttribute("DeviceItemType");
            // The DeviceItemType parent must already exist, because setting never creates it. An
            // existing Customized child is updated in place and the method returns, so the child
            // is never duplicated.
            if (deviceItemType is null) throw new ArgumentException("Attribut DeviceItemType was not found.");
            var customized = deviceItemType.Attributes.FirstOrDefault(a => a.Name == "Customized");
            if (customized is not null)
            {
                customized.Value = value;
                return;
            }

            deviceItemType.AddAttribute("Customized", value);
        }
    }

    [XmlIgnore] public string? Manufacturer
    {
        get => TryGetAttributeValue("Manufacturer");
        set => SetAttributeValue("Manufacturer", value);
    }
    
    [XmlIgnore] public string? ProductDesignationIec
    {
        get => TryGetAttributeValue("ProductDesignation IEC");
        set => SetAttributeValue("ProductDesignation IEC", value);
    }
}
