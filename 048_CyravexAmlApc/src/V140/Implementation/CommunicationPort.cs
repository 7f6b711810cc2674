/*
 * V140 communication port that forwards each device item property to a V140 DeviceItem it creates
 * and owns. Values set here are kept in that inner object and not in the port's own attributes, so
 * they are visible only through this port instance.
 */
using System;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V140.Interface;

namespace Cyravex.Aml.Apc.V140.Implementation;

[ApcVersion(ApcVersion.V140)]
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
