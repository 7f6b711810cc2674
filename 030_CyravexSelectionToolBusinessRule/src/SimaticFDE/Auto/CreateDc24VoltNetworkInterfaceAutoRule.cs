using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.SimaticFDE.Auto;

/// <summary>
/// Rule for the SimaticFDE. For further information see <see cref="BaseCreateDc24VoltNetworkInterfaceAutoRule"/>
/// </summary>
public class CreateDc24VoltNetworkInterfaceAutoRule : BaseCreateDc24VoltNetworkInterfaceAutoRule
{
    /// <inheritdoc />
    protected override bool IsDeviceWithNormalRacks(ISolutionGraph solutionGraph, Device device)
    {
        return false;
    }

    /// <inheritdoc />
    protected override bool IsDeviceWithoutRacks(ISolutionGraph solutionGraph, Device device)
    {
        return true;
    }

    /// <inheritdoc />
    protected override bool IsDeviceWithSwitchRacks(ISolutionGraph solutionGraph, Device device)
    {
        return false;
    }

    /// <summary>
    /// Mark the Rules as validated
    /// </summary>
    public override void Then()
    {
        base.Then();
        // Set after base.Then, so the done mark follows the interface handling.
        MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
    }

    /// <summary>
    /// The Rule will triggered on the FieldDataEnablement device level
    /// </summary>
    /// <returns>Returns true if base rule is ok</returns>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The result is ignored, so the rule matches even without a FieldDataEnablement device.
        IterateDevices(device => device.DeviceTypeId == "FieldDataEnablement");
        return true;
    }
}
