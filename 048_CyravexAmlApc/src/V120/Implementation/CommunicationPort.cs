/*
 * Adds V120 device-item properties to the V100 communication port by passing each one through to a
 * private DeviceItem built in the constructor. The values therefore live in that separate object's
 * attributes, not in the port's own attributes.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;

namespace Cyravex.Aml.Apc.V120.Implementation;

[ApcVersion(ApcVersion.V120)]
internal class CommunicationPort : V100.Implementation.CommunicationPort, Interface.ICommunicationPort
{
    /// <summary>
    /// Each port gets its own DeviceItem, and only the four properties below reach it.
    /// </summary>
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

    public System.DateTime? InstallationDate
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
