/*
 * Reports an error for each rack whose first periphery module slot holds a terminal block without
 * infeed, naming the terminal block as the object and the device as its parent. Racks with no
 * periphery slot or no terminal block are skipped.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

public class FirstTerminalBlockWithInfeedRule : BaseDeviceRuleEt200SpHa
{
    public FirstTerminalBlockWithInfeedRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        foreach (var firstRack in device.GetArticlesUnplugged<Rack>(SolutionGraph))
        {
            var firstSotAfterIm = firstRack.GetSlots(SolutionGraph, Et200SpHaHelper.IsPeripheryModuleSlot).FirstOrDefault();

            if (firstSotAfterIm is null)
            {
                continue;
            }

            var terminalBlock = GetTerminalblock(firstSotAfterIm);
            if (terminalBlock is null ||
                IsInfeed(terminalBlock))
            {
                continue;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Parent = device,
                Object = terminalBlock,
                Rule = this
            });
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        if (!this.IsDone<AllAutoRulesCompletedRule>())
        {
            return false;
        }

        // The result of IterateDevices is not used here; once the base condition and the auto-rule
        // prerequisite hold, the rule marks itself done and returns true.
        IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);
        MarkAsDone<FirstTerminalBlockWithInfeedRule>();
        return true;
    }
}
