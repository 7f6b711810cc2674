using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_BL.Auto;

public class CreateDc24VoltNetworkInterfaceAutoRule: BaseCreateDc24VoltNetworkInterfaceAutoRule
{
    /// <summary>
    /// ET200_BL is always treated as a device with normal racks, never as rackless or switch-rack.
    /// </summary>
    protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device)
    {
        return true;
    }

    protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device)
    {
        return false;
    }

    protected override bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device)
    {
        return false;
    }

    /// <summary>
    /// Called after the conditions are met (When)
    /// </summary>
    public override void Then()
    {
        base.Then();

        // Marks completion after the base has created the interfaces.
        this.MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
    }

    /// <summary>
    /// Defines when the rule should be executed
    /// </summary>
    /// <returns>When all conditions are seatisfied</returns>
    public override bool When()
    {
        // Unlike the other rules, When returns true whenever the base allows it, even if no
        // ET200_BL device is found; IterateDevices runs only to collect devices.
        if (!base.When())
        {
            return false;
        }
        IterateDevices(d => d.DeviceTypeId == "ET200_BL");
        return true;
    }
}
