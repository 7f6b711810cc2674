/*
 * Declares the V130 device item contract as the V100 one plus a nullable installation date and a
 * customization flag.
 */
using System;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V130.Interface;

public interface IDeviceItem : V100.Interface.IDeviceItem
{
    DateTime? InstallationDate { get; set; }

    bool? DeviceItemTypeCustomized { get; set; }
}
