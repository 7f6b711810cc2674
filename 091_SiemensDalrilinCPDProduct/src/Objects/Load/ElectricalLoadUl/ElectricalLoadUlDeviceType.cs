using System;
using Siemens.Dalrilin.CPD.Common;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl;

/// <summary>
/// Device type for the UL electrical load.
/// </summary>
public class ElectricalLoadUlDeviceType : ElectricalLoadDeviceTypeBase
{
    /// <summary>
    /// Gets the Id.
    /// </summary>
    public static string Id => "E66F22B2-DF7B-4206-9E56-868E5F7267D8";

    /// <inheritdoc />
    protected override Guid PluginDeviceTypeId => new(Id);

    /// <inheritdoc />
    public ElectricalLoadUlDeviceType(ElectricalLoadDevicePropertiesModuleBase propertiesModule, ElectricalLoadUlConfigureModuleBase configureModule)
        : base(propertiesModule, configureModule, "Load", "Cpd_ElectricalLoad")
    {
    }

    /// <inheritdoc />
    public override string GetDeviceName()
    {
        return "CPD_ElectricalLoad_UL";
    }

    /// <summary>
    /// Returns whether the specified device is of the UL electrical load device type.
    /// </summary>
    /// <param name="device">The device to check.</param>
    public static bool IsElectricalLoadUlDeviceType(IReadOnlyDevice device)
    {
        if (device == null)
        {
            return false;
        }

        // Ids are compared ignoring case, since GUID strings may differ only in letter case.
        return device.DeviceType.DeviceTypeId.Equals(Id, StringComparison.InvariantCultureIgnoreCase);
    }
}
