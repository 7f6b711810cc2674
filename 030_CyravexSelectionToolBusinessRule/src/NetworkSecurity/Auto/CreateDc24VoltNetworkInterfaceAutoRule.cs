/*
 * Applies the inherited DC 24 V interface handling to network security devices and, after the base
 * Then, sets the done marker the completion rule waits for.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.NetworkSecurity.Auto;

public class CreateDc24VoltNetworkInterfaceAutoRule : BaseSwitchDc24VoltNetworkInterfaceAutoRule
{
    public override void Then()
    {
        base.Then();
        MarkAsDone<CreateDc24VoltNetworkInterfaceAutoRule>();
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The result is not used; When returns true whenever base.When does.
        IterateDevices(device => device.DeviceTypeId == "NetworkSecurity");

        return true;
    }
}
