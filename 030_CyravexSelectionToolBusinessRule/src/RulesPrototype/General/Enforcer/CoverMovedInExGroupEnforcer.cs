/*
 * Gives a cover module the Ex-group default base unit when it sits behind an Ex power module of
 * the same group. For each cover result, it collects the power module results whose associated
 * object equals the cover's. If the cover's slot is greater than the lowest such slot, and no base
 * unit result of that object occupies the cover's slot, the cover's first accessory is swapped for
 * GetDefaultBaseUnitMlfbFor20MmCoverModule(true).
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Model;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Enforcer;

internal sealed class CoverMovedInExGroupEnforcer : IEnforcer
{
    public string? OldRuleId => null;
    public PriorityGroup PriorityGroup => PriorityGroups.Module;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        var baseUnitResults = results.Of<ExBaseUnitResult>();
        var coverModuleResults = results.Of<ExCoverModuleResult>();
        var powerModuleResults = results.Of<ExPowerModuleResult>();
        
        if(!powerModuleResults.Any() || !coverModuleResults.Any())
            return;
        
        foreach (var coverResult in coverModuleResults)
        {
            var referencedPowerModules = powerModuleResults.Where(exPowerModuleResult => exPowerModuleResult.AssociatedObject!.Equals(coverResult.AssociatedObject));

            if (referencedPowerModules.Any())
            {
                // Example: with power modules of the same object at slots 4 and 9, a cover at slot
                // 6 qualifies when no base unit result sits at 6. A cover at slot 4 does not,
                // because the slot must be strictly greater.
                if (coverResult.Module.SlotPositionInRack > referencedPowerModules.Min(x => x.SlotPosition)
                    && baseUnitResults.Where(exBaseUnitResult => exBaseUnitResult.AssociatedObject!.Equals(coverResult.AssociatedObject))
                    .All(x => x.SlotPosition != coverResult.Module.SlotPositionInRack))
                {
                    var accessory = coverResult.Module.Accessories().FirstOrDefault();
                    coverResult.Module.RemoveAccessory(accessory?.Mlfb);
                    coverResult.Module.AddAccessory(coverResult.Device?.GetDefaultBaseUnitMlfbFor20MmCoverModule(true));
                }
            }
        }
    }
}
