/*
 * Warns when an ET200_S device has an additional-terminal load group whose IsFull is false. It
 * resolves the device's ILoadGroupsEt200SFact and adds one violation for the first such group,
 * then stops.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class AdditionalTerminalHasNoEndRule : BaseDeviceRuleEt200S
{
    public AdditionalTerminalHasNoEndRule()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }

        var loadGroupsEt200SFact = FactLocator.Resolve<ILoadGroupsEt200SFact>(this)
            .FirstOrDefault(fact => fact.Device == device);
        if (null == loadGroupsEt200SFact)
        {
            return;
        }

        if (!loadGroupsEt200SFact.LoadGroupsAdditionalTerminal.Any())
        {
            return;
        }
        foreach (var loadGroupModule in loadGroupsEt200SFact.LoadGroupsAdditionalTerminal)
        {
            if (loadGroupModule.IsFull)
            {
                continue;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
            // Unlike the sibling additional-terminal rules, the device and graph are not retracted
            // here. Only the return limits the output to one violation per call.
            return;
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d=>d.DeviceTypeId == "ET200_S");
    }
}
