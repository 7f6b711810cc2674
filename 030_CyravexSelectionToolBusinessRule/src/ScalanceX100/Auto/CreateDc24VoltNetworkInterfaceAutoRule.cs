/*
 * Runs BaseSwitchDc24VoltNetworkInterfaceAutoRule for ScalanceX100 devices. When ignores the
 * IterateDevices result and returns true whenever the base passes. Then marks the rule done, which
 * unblocks the gate rule.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX100.Auto;

[SuppressMessage("ReSharper", "UnusedMember.Global")]
public class CreateDc24VoltNetworkInterfaceAutoRule : BaseSwitchDc24VoltNetworkInterfaceAutoRule {
    public override void Then() {
        base.Then();
        MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        IterateDevices(device => device.DeviceTypeId == "ScalanceX100");
        return true;
    }
}
