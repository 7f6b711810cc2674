/*
 * Adds V110 device-item properties on top of the V100 device item, each read from and written to
 * named attribute entries. The nullable properties return null when their attribute is absent and
 * throw FormatException when it is present but cannot be parsed. The Customized flag is a
 * sub-attribute nested under the DeviceItemType attribute.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V100.Implementation;
using Cyravex.Aml.Apc.V110.Interface;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [ApcVersion(Common.ApcVersion.V110)]
    internal class DeviceItem : V100.Implementation.DeviceItem, IDeviceItem
    {
        [XmlIgnore]
        public DateTime? InstallationDate
        {
            get
            {
                var attribute = TryGetAttributeValue("InstallationDate");
                if (attribute == null) return null;
                // DateTime.TryParse uses the current culture, so the same stored text can give a
                // different date, or fail, on a machine with other culture settings.
                if (!DateTime.TryParse(attribute, out var result))
                    throw new FormatException($"Value {attribute} has no valid date/time format.");
                return result;
            }
            set => SetAttributeValue("InstallationDate", value);
        }

        [XmlIgnore]
        public bool? DeviceItemTypeCustomized
        {
            get
            {
                var deviceItemTypeAttribute = TryGetAttribute("DeviceItemType");
                // The null-conditional stops a missing DeviceItemType from throwing; it simply
                // leads to the null return below.
                var customizedAttribute = deviceItemTypeAttribute?.Attributes
                    .FirstOrDefault(a => a.Name == "Customized");
                if (customizedAttribute == null) return null;
                // bool.TryParse accepts only "true" or "false" in any letter case, so a stored "1"
                // or "yes" throws here.
                if (!bool.TryParse(customizedAttribute.Value.ToString(), out var result))
                    throw new FormatException($"Value {customizedAttribute.Value} has no valid boolean format.");
                return result;
            }
            set 
            {
                var deviceItemTypeAttribute = TryGetAttribute("DeviceItemType");
                // Unlike the getter, the setter requires the parent attribute to exist and never
                // creates DeviceItemType itself.
                if (deviceItemTypeAttribute == null) throw new ArgumentException("Attribut DeviceItemType was not found.");
                var customizedAttribute = deviceItemTypeAttribute.Attributes
                    .FirstOrDefault(a => a.Name == "Customized");
                // Updates the existing Customized entry in place or adds one, so setting the flag
                // twice does not add a second entry.
                if (customizedAttribute != null)
                    customizedAttribute.Value = value;
                else
                    deviceItemTypeAttribute.AddAttribute("Customized", value);
            }
        }

        [XmlIgnore]
        public string Manufacturer
        {
            get => TryGetAttributeValue("Manufacturer");
            set => SetAttributeValue("Manufacturer", value);
        }
        [XmlIgnore]
        public string ProductDesignationIec
        {
            // The attribute name contains a space and must match exactly.
            get => TryGetAttributeValue("ProductDesignation IEC");
            set => SetAttributeValue("ProductDesignation IEC", value);
        }
    }
}
