/*
 * Reuses the base Dc24Volt network interface creation for RemoteNetworksDevice devices, with the
 * three overrides classifying every such device as one without racks, with neither normal nor
 * switch racks.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialCommunication.Auto;

public class CreateRemoteNetworkDeviceDc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
{
    public CreateRemoteNetworkDeviceDc24VoltNetworkInterfaceAutoRule()
        : base()
    {

    }

    protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device)
    {
        return false;
    }

    protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device)
    {
        return true;
    }

    protected override bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device)
    {
        return false;
    }

    public override bool When()
    {
        if (!base.When()) return false;

        // The result of IterateDevices is discarded and MarkAsDone runs here in When, so once
        // base.When passes, this returns true and is marked done even when no device matches; the
        // IndustrialCommunication completion rule checks it via IsDone.
        IterateDevices(new Func<Device, bool>(d => d.DeviceTypeId == "RemoteNetworksDevice"));

        MarkAsDone<CreateRemoteNetworkDeviceDc24VoltNetworkInterfaceAutoRule>();

        return true;
    }
}
