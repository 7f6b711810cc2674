/*
 * Gives a cover module the non-Ex default base unit when it is not behind an Ex power module of
 * its own group and a base unit result of that group sits in its slot. Covers whose associated
 * object has power module results, and whose slot is at or after the lowest of them, are skipped.
 * All other covers, including those with no matching power module, are checked against the base
 * unit results. On a match, the first accessory is swapped for
 * GetDefaultBaseUnitMlfbFor20MmCoverModule(false).
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Model;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Enforcer;

internal sealed class CoverMovedOutOfExGroupEnforcer : IEnforcer
{
    public string? OldRuleId => null;
    public PriorityGroup PriorityGroup => PriorityGroups.Module;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        var baseUnitResults = results.Of<ExBaseUnitResult>();
        var coverModuleResults = results.Of<ExCoverModuleResult>();
        var powerModuleResults = results.Of<ExPowerModuleResult>();
        
        if(!coverModuleResults.Any())
            return;
        
        foreach (var coverResult in coverModuleResults)
        {
            var referencedPowerModules = powerModuleResults.Where(exPowerModuleResult => exPowerModuleResult.AssociatedObject!.Equals(coverResult.AssociatedObject));

            if (powerModuleResults.Any() && referencedPowerModules.Any())
            {
                if (!referencedPowerModules.Any())
                {
                    continue;
                }
                else if (coverResult.Module.SlotPositionInRack >= referencedPowerModules.Where(exPowerResult => coverResult.AssociatedObject!.Equals(exPowerResult.AssociatedObject)).Min(x => x.SlotPosition))
                {
                    continue;
                }
            }
            // Example: with a power module of the same object at slot 5, a cover and a base unit
            // result both at slot 3 lead to the accessory swap.
            if (baseUnitResults.Where(exBaseUnitResult => exBaseUnitResult.AssociatedObject!.Equals(coverResult.AssociatedObject))
                .Any(a => a.SlotPosition == coverResult.Module.SlotPositionInRack))
            {
                var accessory = coverResult.Module.Accessories().FirstOrDefault();
                coverResult.Module.RemoveAccessory(accessory?.Mlfb);
                coverResult.Module.AddAccessory(coverResult.Device?.GetDefaultBaseUnitMlfbFor20MmCoverModule(false));
            }
        }
    }
}
