using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.SimaticRtls.Gateway.Auto;

/// <summary>
/// Rule for the SimaticRtlsGateway. For further information see <see cref="BaseCreateDc24VoltNetworkInterfaceAutoRule"/>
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
        // Set after base.Then, so AllAutoRulesCompletedRule only fires once the interface has been
        // handled.
        MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
    }

    /// <summary>
    /// The Rule will triggered on the SimaticRtlsGateway device level
    /// </summary>
    /// <returns>Returns true if base rule is ok and a SimaticRtlsGateway device is in the solution</returns>
    public override bool When()
    {
        // Unlike the FDE variant, this one does not match when no gateway device is present, so
        // the done mark is never set then.
        return base.When() && IterateDevices(device => device.DeviceTypeId == "SimaticRtlsGateway");
    }
}
