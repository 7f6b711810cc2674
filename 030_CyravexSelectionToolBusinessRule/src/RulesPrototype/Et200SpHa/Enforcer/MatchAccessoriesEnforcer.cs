/*
 * Brings each interface module's accessories in line with its AccessoryMismatchResult by removing
 * the excess accessories and adding the missing ones, both by their Mlfb.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Enforcer;

using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Model;
using Results.Specific;

internal class MatchAccessoriesEnforcer : IEnforcer
{
    public string OldRuleId => null;
    public PriorityGroup PriorityGroup => PriorityGroups.Accessory;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        foreach (var result in results.Of<AccessoryMismatchResult>())
        {
            foreach (var accessory in result.ExcessiveAccessories)
            {
                result.InterfaceModule.RemoveAccessory(accessory.Mlfb);
            }

            foreach (var accessory in result.MissingAccessories)
            {
                // Each added accessory is flagged InitializedByAutoRule, the same property the
                // initialized enforcer sets on uninitialized accessories.
                result.InterfaceModule.AddAccessory(accessory.Mlfb).SetProperty("InitializedByAutoRule", true);
            }
        }
    }
}
