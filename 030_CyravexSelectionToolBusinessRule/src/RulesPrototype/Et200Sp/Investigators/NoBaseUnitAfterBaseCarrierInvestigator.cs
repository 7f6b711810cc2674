/*
 * Warns when, within one ET 200SP device, ordinary base units appear in or after the first
 * base-carrier load group in rack order. Load groups are grouped per device and sorted by
 * SlotPositionInRack. They are then walked with a flag that stays set once a base-carrier group
 * has been seen.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

internal class NoBaseUnitAfterBaseCarrierInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.NoBaseUnitAfterBaseCarrierInvestigator";
    private const string TextId = "ET200_SP.NoBaseUnitAfterBaseCarrier";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var deviceGroups =
            results.In<IEt200SpDevice>().Of<LoadGroupResult>().GroupBy(r => r.Device);

        foreach (var deviceGroup in deviceGroups)
        {
            var hasBaseCarrier = false;
            var loadGroupResultsOrderedByPosition =
                deviceGroup.OrderBy(r => r.SlotPositionInRack);

            foreach (var loadGroupResult in loadGroupResultsOrderedByPosition)
            {
                if (loadGroupResult.LoadGroupType == LoadGroupType.BaseCarrier)
                {
                    // The flag is set before the check below, so the first base-carrier group is
                    // itself tested for mixed units.
                    hasBaseCarrier = true;
                }

                // Example: position 1 normal, 2 carrier-only, 3 normal gives one warning, for
                // position 3. Position 1 precedes the flag, and position 2 has no other units.
                if (hasBaseCarrier && HasOtherBaseUnit(loadGroupResult))
                {
                    yield return new Message(Id, TextId, loadGroupResult.Device, MessageType.Warning);
                }
            }
        }
    }

    private static bool HasOtherBaseUnit(LoadGroupResult loadGroupResult)
    {
        // A base-carrier group counts only if it mixes in non-carrier units. Every other group
        // type always counts.
        if (loadGroupResult.LoadGroupType == LoadGroupType.BaseCarrier)
        {
            return loadGroupResult.BaseUnits.Any(bu => !bu.IsBaseCarrier);
        }

        return true;
    }
}
