/*
 * Gives the V130 device item, which derives from the V100 one, four properties kept in the
 * element's attributes. Manufacturer and IEC product designation are plain text. The installation
 * date is parsed on each get, and a customization flag is read from a Customized sub-attribute of
 * DeviceItemType. Absent values read as null, and stored text that fails to parse raises
 * FormatException.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V130.Implementation;

[ApcVersion(ApcVersion.V130)]
internal class DeviceItem : V100.Implementation.DeviceItem, Interface.IDeviceItem
{
    [XmlIgnore]
    public DateTime? InstallationDate
    {
        get
        {
            string? stringValue = TryGetAttributeValue("InstallationDate");

            // No stored text means no date, so the getter returns null instead of throwing.
            if (stringValue is null)
            {
                return null;
            }

            // Parsing uses DateTime.TryParse with current-culture rules, and a failure becomes a
            // FormatException that names the bad text.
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
            // The null-conditional folds the two lookups together: no DeviceItemType, or no
            // Customized under it, both give null.
            var attribute = TryGetAttribute("DeviceItemType")
                ?.Attributes.FirstOrDefault(a => a.Name == "Customized");
            if (attribute is null)
            {
                return null;
            }

            // Calling ToString on the stored value means "True" or "false" parse, but text like
            // "1" or "yes" throws.
            if (!bool.TryParse(attribute.Value.ToString(), out var result))
            {
                throw new FormatException($"Value {attribute.Value} has no valid boolean format.");
            }

            return result;
        }
        set
        {
            // Throws ArgumentException when DeviceItemType is missing, because the flag has no
            // parent to live under. The getter returns null in the same case.
            var attribute = TryGetAttribute("DeviceItemType");
            if (attribute is null)
            {
                throw new ArgumentException("Attribut DeviceItemType was not found.");
            }

            // Reuses the first existing Customized entry and adds a new one only if none exists.
            var subAttribute = attribute.Attributes.FirstOrDefault(a => a.Name == "Customized");
            if (subAttribute is not null)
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
        get => TryGetAttributeValue("ProductDesignation IEC");
        // The stored name includes a space, so it must match exactly.
        set => SetAttributeValue("ProductDesignation IEC", value);
    }
}
