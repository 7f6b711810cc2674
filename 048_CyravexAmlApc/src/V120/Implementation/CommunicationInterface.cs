using System;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V120.Implementation;

/// <summary>
/// Version 1.2.0 communication interface; the device item properties go to a private DeviceItem,
/// not to this element's attributes.
/// </summary>
[ApcVersion(ApcVersion.V120)]
internal class CommunicationInterface : V100.Implementation.CommunicationInterface, Interface.ICommunicationInterface
{
    private readonly DeviceItem _deviceItemImplementation;

    public CommunicationInterface()
    {
        // The inner item is created empty, so device item values read null until set, and setting
        // Customized throws because it has no DeviceItemType attribute.
        _deviceItemImplementation = new DeviceItem();
    }

    [XmlIgnore]
    public string? Type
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
        get => _deviceItemImplementation.DeviceItemTypeCustomized;
        set => _deviceItemImplementation.DeviceItemTypeCustomized = value;
    }

    public string? Manufacturer
    {
        get => _deviceItemImplementation.Manufacturer;
        set => _deviceItemImplementation.Manufacturer = value;
    }

    public string? ProductDesignationIec
    {
        get => _deviceItemImplementation.ProductDesignationIec;
        set => _deviceItemImplementation.ProductDesignationIec = value;
    }
}
