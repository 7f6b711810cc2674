/*
 * Limits the inherited link check to S1500 controllers whose HighAvailabilityAndRedundancy
 * property is truthy, and uses a done marker so that When returns false once Then has run.
 */
using Cyravex.SelectionTool.Business.Rules.Networks.IoController;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class IePbLinkRule : BaseIePbLinkRule
{
    public override bool When()
    {
        return base.When() && !IsDone<IePbLinkRule>();
    }

    public override void Then()
    {
        base.Then();
        // Marking the rule done after the base action makes the IsDone check in When stop further
        // firing.
        MarkAsDone<IePbLinkRule>();
    }

    protected override IEnumerable<Device> CheckRule(Network network, IList<Device> connectedDevices)
    {
        return connectedDevices.Where(x => x.DeviceTypeId == DeviceTypes.Controller.S1500 && x.GetProperty("HighAvailabilityAndRedundancy").IsTruthy());
    }
}
