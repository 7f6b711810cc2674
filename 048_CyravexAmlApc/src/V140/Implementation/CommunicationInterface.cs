/*
 * V140 communication interface that forwards its device item properties to a DeviceItem created in
 * its constructor and owned by this instance. Type stays in this element's own attribute list. The
 * forwarded values live in the inner object, so the DeviceItem rules on null, parsing and
 * exceptions apply here, including the need for an existing DeviceItemType attribute before the
 * customized flag is set.
 */
using System;
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.V140.Interface;

namespace Cyravex.Aml.Apc.V140.Implementation;

[ApcVersion(ApcVersion.V140)]
internal class CommunicationInterface : Apc.V100.Implementation.CommunicationInterface,
    ICommunicationInterface
{
    private readonly DeviceItem _deviceItemImplementation;

    public CommunicationInterface()
    {
        _deviceItemImplementation = new DeviceItem();
    }

    /// <summary>
    /// Type is not forwarded; it is read from and written to this element's own attributes.
    /// </summary>
    [XmlIgnore] public string? Type
    {
        get => TryGetAttributeValue("Type");
        set => SetAttributeValue("Type", value);
    }
        
    /// <inheritdoc cref="Interface.IDeviceItem.InstallationDate"/>
    public DateTime? InstallationDate
    {
        get => _deviceItemImplementation.InstallationDate;
        set => _deviceItemImplementation.InstallationDate = value;
    }

    /// <inheritdoc cref="Interface.IDeviceItem.DeviceItemTypeCustomized"/>
    public bool? DeviceItemTypeCustomized
    {
        get => _deviceItemImplementation.DeviceItemTypeCustomized;
        set => _deviceItemImplementation.DeviceItemTypeCustomized = value;
    }
     
    /// <inheritdoc cref="Interface.IDeviceItem.Manufacturer"/>
    public string? Manufacturer
    {
        get => _deviceItemImplementation.Manufacturer;
        set => _deviceItemImplementation.Manufacturer = value;
    }
     
    /// <inheritdoc cref="Interface.IDeviceItem.ProductDesignationIec"/>
    public string? ProductDesignationIec
    {
        get => _deviceItemImplementation.ProductDesignationIec;
        set => _deviceItemImplementation.ProductDesignationIec = value;
    }
}
