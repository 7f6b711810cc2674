/*
 * Applies interface module redundancy to each queued ET200_M device once a rack exists. When
 * requires the RackExistsFact inserted by NotExistsRackAutoRule, and OnDeviceSelected queues the
 * device graphs. Then runs a single InterfaceModuleRedundancy over each device and replaces that
 * device's subgraph in the global graph. It finishes with MarkAsDone for this rule.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

/// <summary>
///     Überprüft, ob die synchronisierte Redundanz ausgelegt werden soll.
/// </summary>
public class RedundantInterfaceModuleAutoRule : BaseDeviceAutoRule
{
    public RedundantInterfaceModuleAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraintViolation { Object = deviceGraph, Rule = this });
    }

    public override void Then()
    {
        base.Then();

        var deviceGraph = GetWhenResultObjects<ISolutionGraph>();
        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        // One InterfaceModuleRedundancy instance, built on the SolutionGraph property, is shared
        // by all devices in the loop. A queued graph without a device aborts the rule with a
        // RuleException.
        var interfaceModuleSync = new InterfaceModuleRedundancy(SolutionGraph, ProductService);
        foreach (var whenResult in deviceGraph)
        {
            var device = GetDevice(whenResult);

            if (null == device)
            {
                throw new RuleException(this, "missing device");
            }

            interfaceModuleSync.UpdateDevice(device, whenResult);

            RuleHelper.ReplaceDeviceSubGraph(whenResult, device, this, solutionGraph, FactLocator);
        }

        MarkAsDone<RedundantInterfaceModuleAutoRule>();
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        if (!FactLocator.Resolve<IRackExistsFact>(this).Any())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
