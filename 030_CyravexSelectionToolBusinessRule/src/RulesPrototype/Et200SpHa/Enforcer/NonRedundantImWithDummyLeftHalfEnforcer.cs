/*
 * Repairs interface-module setup for devices whose interface module is not redundant. A
 * non-redundant interface module found in the wrong slot becomes the device's InterfaceModule. A
 * device reported as missing its dummy gets a matching redundant interface module created,
 * assigned and marked initialized.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Enforcer;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Results.Specific;

internal class NonRedundantImWithDummyLeftHalfEnforcer : IEnforcer
{
    public string OldRuleId => null;
    public PriorityGroup PriorityGroup => PriorityGroups.Module;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        // Redundant interface modules in the wrong slot are skipped here; the redundant-IM
        // enforcer handles them with the opposite filter.
        foreach (var vioResult in results.OfType<ImInWrongSlotResult>().Where(r => !r.ImInWrongSlot.IsRedundant))
        {
            vioResult.Device.InterfaceModule = vioResult.ImInWrongSlot;
        }

        foreach (var vioResult in results.OfType<MissingDummyImResult>())
        {
            vioResult.Device.RedundantInterfaceModule = vioResult.ImWithoutDummy.CreateMatchingRedundantIm();
            vioResult.Device.RedundantInterfaceModule.IsInitialized = true;
        }
    }
}
