/*
 * Applies the BaseIePbLinkRule check to S7_1200 devices at most once, because Then marks the rule
 * done and When then stays false.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Networks.IoController;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public class IePbLinkRule : BaseIePbLinkRule
{
    public override bool When()
    {
        return base.When() && !IsDone<IePbLinkRule>();
    }

    public override void Then()
    {
        base.Then();
        MarkAsDone<IePbLinkRule>();
    }

    protected override IEnumerable<Device> CheckRule(Network network, IList<Device> connectedDevices)
    {
        // A device is kept when it is not an IO device or its IO controller is not an S7_1500.
        return connectedDevices.Where(x => x.DeviceTypeId == "S7_1200" && (!IsIoDevice(x) || !IoControllerIsS71500(connectedDevices, x)));
    }
}
