/*
 * Extends the V100 communication port with the V110 device-item properties by forwarding each one
 * to a private DeviceItem, held through its interface. Values set here are therefore stored in
 * that helper's attributes, not in the port's own attribute list. The Customized setter keeps the
 * helper's requirement that a DeviceItemType attribute already exists.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V100.Implementation;
using Cyravex.Aml.Apc.V110.Interface;
using System;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [ApcVersion(Common.ApcVersion.V110)]
    internal class CommunicationPort : V100.Implementation.CommunicationPort, ICommunicationPort
    {
        private readonly IDeviceItem _deviceItem;
        public CommunicationPort() => _deviceItem = new DeviceItem();
        public bool? DeviceItemTypeCustomized 
        { 
            get => _deviceItem.DeviceItemTypeCustomized; 
            set => _deviceItem.DeviceItemTypeCustomized = value; 
        }
        public DateTime? InstallationDate 
        { 
            get => _deviceItem.InstallationDate;     
            set => _deviceItem.InstallationDate = value; 
        }
        public string Manufacturer
        {  
            get => _deviceItem.Manufacturer; 
            set => _deviceItem.Manufacturer = value; 
        }

        public string ProductDesignationIec 
        { 
            get => _deviceItem.ProductDesignationIec; 
            set => _deviceItem.ProductDesignationIec = value; 
        }
    }
}
