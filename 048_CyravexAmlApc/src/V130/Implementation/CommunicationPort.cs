/*
 * V130 communication port that adds device item properties by forwarding each one to a DeviceItem
 * it creates in its constructor and owns. Values set through these properties are held by that
 * inner object and not in the port's own attribute list, so they read back only through this same
 * port instance.
 */
using System;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V130.Interface;

namespace Cyravex.Aml.Apc.V130.Implementation;

[ApcVersion(ApcVersion.V130)]
internal class CommunicationPort : Apc.V100.Implementation.CommunicationPort, ICommunicationPort
{
    private readonly IDeviceItem _deviceItem;

    public CommunicationPort()
    {
        _deviceItem = new DeviceItem();
    } 
        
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

    public string? Manufacturer
    {
        get => _deviceItem.Manufacturer;
        set => _deviceItem.Manufacturer = value;
    }

    public string? ProductDesignationIec
    {
        get => _deviceItem.ProductDesignationIec;
        set => _deviceItem.ProductDesignationIec = value;
    }
}
