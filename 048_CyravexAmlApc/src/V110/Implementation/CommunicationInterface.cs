/*
 * Extends the V100 communication interface with a Type attribute and four device-item properties.
 * The device-item properties are not stored on this element. Each one is forwarded to a private
 * DeviceItem created in the constructor, so its value sits in that helper's attributes rather than
 * in this element's own attribute list.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V100.Implementation;
using Cyravex.Aml.Apc.V110.Interface;
using System;
using System.Xml.Serialization;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [ApcVersion(Common.ApcVersion.V110)]
    internal class CommunicationInterface : V100.Implementation.CommunicationInterface, ICommunicationInterface
    {
        private readonly DeviceItem _deviceItemImplementation;

        public CommunicationInterface() => _deviceItemImplementation = new DeviceItem();

        /// <summary>
        /// Kept out of XML serialization; the value travels in the Type attribute entry instead.
        /// </summary>
        [XmlIgnore]
        public string Type
        {
            get => TryGetAttributeValue("Type");
            set => SetAttributeValue("Type", value);
        }

        public DateTime? InstallationDate 
        { 
            get => _deviceItemImplementation.InstallationDate; 
            set => _deviceItemImplementation.InstallationDate = value; 
        }

        public bool? DeviceItemTypeCustomized 
        { 
            // Delegates to DeviceItem, whose setter throws ArgumentException when the helper has
            // no DeviceItemType attribute.
            get => _deviceItemImplementation.DeviceItemTypeCustomized; 
            set => _deviceItemImplementation.DeviceItemTypeCustomized = value; 
        }

        public string Manufacturer 
        {   
            get => _deviceItemImplementation.Manufacturer;
            set => _deviceItemImplementation.Manufacturer = value;
        }

        public string ProductDesignationIec 
        {   
            get => _deviceItemImplementation.ProductDesignationIec; 
            set => _deviceItemImplementation.ProductDesignationIec = value; 
        }
    }
}
