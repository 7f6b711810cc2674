/*
 * Flags a controller that carries more than two modules with one specific article number. Unlike
 * most sibling rules it receives the device directly and reads the rule's shared SolutionGraph. On
 * a breach it retracts only the device, not a graph.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class MaxOnePs60W24VHfRule : BaseDeviceRuleS71500
{
    public MaxOnePs60W24VHfRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(Device device)
    {
        if (device == null)
        {
            return;
        }

        // GetArticlesAllPluggedInRacks is used here rather than GetArticlesPluggedInRacks, which
        // the other rules call.
        var highAvailablePowersupplyModuleCount = device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph)
            .ToList()
            .Where(IsHighAvailablePowerSupply)
            .Count();

        // Two such modules are accepted; a third triggers the error.
        if (highAvailablePowersupplyModuleCount <= 2)
        {
            return;
        }

        ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });

        FactLocator.Retract(device);
    }

    private static bool IsHighAvailablePowerSupply(Module module)
    {
        // Matching is an exact, case-sensitive comparison of the Mlfb string.
        return module.Mlfb.Equals("6ES7505-0RB00-0AB0");
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
    }
}
