/*
 * Reports each rack of an ET 200iSP device whose two power supply slots hold different modules.
 * For each rack, the power supply slots are found and sorted by position. Only racks with exactly
 * two such slots are checked. A pair is reported only if the Mlfbs differ and neither module
 * carries the "InitializedByAutoRule" flag that MixedPowerSupplyTypesRectifier sets.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp.Rules;

internal class MixedPowerSupplyTypesRule : IRule<IEt200IspDevice>
{
    public IEnumerable<IResult> Execute(IEt200IspDevice device)
    {
        var racks = device.Racks;
        var results = new List<MixedPowerSupplyTypesResult>();

        foreach (var rack in racks)
        {
            // Sorting by position puts the leftmost slot at index 0, which fixes the left/right
            // order used in the result.
            var powerSupplySlots = rack.Slots
                .Where(s => Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper.IsPowerSupplySlot(s.SolutionSlot))
                .OrderBy(s => s.SlotPositionInRack)
                .ToList();

            // Racks with zero, one, or more than two power supply slots are skipped.
            if (powerSupplySlots.Count == 2)
            {
                var leftPowerSupplySlot = powerSupplySlots[0];
                // FirstOrDefault yields null for an empty slot, so an empty slot compares as a
                // missing Mlfb.
                var leftPowerSupply = leftPowerSupplySlot.Modules.FirstOrDefault();

                var rightPowerSupplySlot = powerSupplySlots[1];
                var rightPowerSupply = rightPowerSupplySlot.Modules.FirstOrDefault();

                if (DifferentPowerSuppliesPlugged(leftPowerSupply, rightPowerSupply))
                {
                    results.Add(new MixedPowerSupplyTypesResult(device, leftPowerSupplySlot, rightPowerSupplySlot));
                }
            }
        }

        return results;
    }

    private static bool DifferentPowerSuppliesPlugged(
        IModule? leftPowerSupply,
        IModule? rightPowerSupply)
    {
        // Examples: Mlfbs A and B give true; A and an empty slot also give true; two empty slots
        // give false. If either module is flagged, the result is false.
        return leftPowerSupply?.Mlfb != rightPowerSupply?.Mlfb
               && !(IsInitialized(leftPowerSupply) || IsInitialized(rightPowerSupply));
    }

    private static bool IsInitialized(IModule? module)
    {
        return module is not null && module.IsPropertyTrue("InitializedByAutoRule");
    }
}
