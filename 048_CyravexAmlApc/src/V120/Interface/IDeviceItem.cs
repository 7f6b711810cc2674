/*
 * Extends the V100 device item with a nullable customization flag and installation date, plus
 * manufacturer and IEC product designation.
 */
using System;

namespace Cyravex.Aml.Apc.V120.Interface
{
    public interface IDeviceItem : V100.Interface.IDeviceItem
    {
        bool? DeviceItemTypeCustomized { get; set; }
        DateTime? InstallationDate { get; set; }
        string Manufacturer { get; set; }
        string ProductDesignationIec { get; set; }
    }
}
