/*
 * Extends the V100 device item with manufacturer, IEC product designation, installation date and a
 * nullable customized-type flag.
 */
using System;
using V100 = Cyravex.Aml.Apc.V100.Interface;

namespace Cyravex.Aml.Apc.V110.Interface;

public interface IDeviceItem : V100.Interface.IDeviceItem
{
    bool? DeviceItemTypeCustomized { get; set; }
    DateTime? InstallationDate { get; set; }
    string? Manufacturer { get; set; }
    string? ProductDesignationIec { get; set; }
}
