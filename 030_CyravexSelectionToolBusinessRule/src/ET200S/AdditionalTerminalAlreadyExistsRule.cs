/*
 * Warns when an ET200_S device has an additional-terminal load group in which more than one module
 * carries an accessory from the "AdditionalTerminal" article group. OnDeviceSelected looks up the
 * load-group fact for the device and, for each group, counts the modules that have such an
 * accessory. At the first group with more than one, it adds a single violation and retracts the
 * device and its graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class AdditionalTerminalAlreadyExistsRule : BaseDeviceRuleEt200S
{

    public AdditionalTerminalAlreadyExistsRule()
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
            // The count is of modules, not accessories. One module with two AdditionalTerminal
            // accessories counts once, so a group needs at least two such modules (for example 2
            // of 3) to trip the rule.
            if (!(loadGroupModule.Modules.Count(mod => mod.GetAccessories(deviceGraph).Any(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "AdditionalTerminal"))) > 1))
            {
                continue;
            }

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
            // Retracting the device and graph, followed by the return, means only the first
            // offending group is reported for this device.
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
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
