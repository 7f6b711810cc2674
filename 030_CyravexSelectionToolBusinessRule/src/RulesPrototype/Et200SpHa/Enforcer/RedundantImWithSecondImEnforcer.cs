/*
 * Handles the redundant case. A redundant interface module sitting in the wrong slot becomes the
 * device's InterfaceModule. A device whose interface module lacks redundancy gets a matching
 * redundant module created from it, assigned and marked initialized.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Enforcer;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Results.Specific;

internal class RedundantImWithSecondImEnforcer : IEnforcer
{
    public string OldRuleId => null;
    public PriorityGroup PriorityGroup => PriorityGroups.Module;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        // Only redundant modules pass this filter; non-redundant ones in the wrong slot are fixed
        // by the dummy-left-half enforcer.
        foreach (var vioResult in results.Of<ImInWrongSlotResult>().Where(r => r.ImInWrongSlot.IsRedundant))
        {
            vioResult.Device.InterfaceModule = vioResult.ImInWrongSlot;
        }

        foreach (var vioResult in results.Of<MissingRedundantImResult>())
        {
            vioResult.Device.RedundantInterfaceModule = vioResult.ImWithoutRedundancy.CreateMatchingRedundantIm();
            vioResult.Device.RedundantInterfaceModule.IsInitialized = true;
        }
    }
}
