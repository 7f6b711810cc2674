/*
 * Declares the V130 device item as the V100 contract plus installation date, customization flag,
 * manufacturer and IEC product designation.
 */
using System;

namespace Cyravex.Aml.Apc.V130.Interface
{
    public interface IDeviceItem : V100.Interface.IDeviceItem
    {
        bool? DeviceItemTypeCustomized { get; set; }
        DateTime? InstallationDate { get; set; }
        string Manufacturer { get; set; }
        string ProductDesignationIec { get; set; }
    }
}
