/*
 * Rule enforcer in the accessory priority group. For every default-accessory result on a Sinumerik
 * device, it hands the result's Mlfb to that device. It has no old rule id.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Enforcers;

internal class DefaultAccessoryEnforcer : IEnforcer
{
    public string? OldRuleId => null;

    public PriorityGroup PriorityGroup => PriorityGroups.Accessory;

    public void Execute(IReadOnlyResultList results, Business.SelectionTool.Model.ISolutionGraph graph)
    {
        var groupedResults = results.Of<Results.DefaultAccessoryResult<ISinumerikDevice>>();
        foreach (var result in groupedResults)
        {
            ReplaceDefaultSoftware(result.Device, result.Mlfb);
        }
    }

    private void ReplaceDefaultSoftware(ISinumerikDevice device, string accessoryMlfb)
    {
        // Relies entirely on the device to decide whether an existing CNC accessory is replaced or
        // a new one added.
        device.AddOrReplaceCncAccessory(accessoryMlfb);
    }

}
