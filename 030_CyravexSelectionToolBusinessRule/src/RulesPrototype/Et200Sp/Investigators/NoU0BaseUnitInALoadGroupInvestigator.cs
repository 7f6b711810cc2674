/*
 * Warns about ET 200SP devices where a type A load group is followed by a type U base unit that
 * has no energy meter in its slot and no type U load group between the two. Load group, type U
 * base unit and energy meter results are gathered from the device results first. Each A load group
 * is then compared, by slot position in the rack, only against results of the same device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Investigators;

public class NoU0BaseUnitInALoadGroupInvestigator : IInvestigator
{
    private const string Id = "ET200_SP.NoU0BaseUnitInALoadGroupInvestigator";
    private const string TextId = "ET200_SP.NoU0BaseUnitInALoadGroup";

    public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var devices = results
            .In<IEt200SpDevice>();

        var loadGroupResults = devices.Of<LoadGroupResult>();
        var typeUResults = devices.Of<BaseUnitTypeUPluggedResult>();
        var energyMeterResults = devices.Of<EnergyMeterResult>();

        var aLoadGroupResults = loadGroupResults.Where(g => g.LoadGroupType == LoadGroupType.BaseUnitA);
        foreach (var loadGroupAResult in aLoadGroupResults)
        {
            // Takes the first type U base unit result of the same device whose slot lies after the
            // A load group, in result order. It is null when there is none.
            var baseUnitTypeUSlotPosition = typeUResults.Where(r => r.Device.DeviceId == loadGroupAResult.Device.DeviceId).FirstOrDefault(r => r.SlotPositionInRack > loadGroupAResult.SlotPositionInRack)?.SlotPositionInRack;
            // An energy meter in the same slot as that U base unit suppresses the warning.
            var energyMeter = energyMeterResults.Where(r => r.Device.DeviceId == loadGroupAResult.Device.DeviceId).FirstOrDefault(r => r.SlotPositionInRack == baseUnitTypeUSlotPosition);
            if (energyMeter == null)
            {
                // The >= test admits a U load group in the A group's own slot, but the strict < in
                // the next test then rejects it.
                var nextULoadGroupSlotPosition = loadGroupResults.Where(g => g.LoadGroupType == LoadGroupType.BaseUnitU).Where(r => r.Device.DeviceId == loadGroupAResult.Device.DeviceId).FirstOrDefault(r => r.SlotPositionInRack >= loadGroupAResult.SlotPositionInRack)?.SlotPositionInRack;
                // Example: with A at 2 and a U base unit at 6, a U load group at 4 satisfies 2 < 4
                // < 6 and suppresses the warning. No U load group, or one at 8, lets the check go
                // on.
                if (!(loadGroupAResult.SlotPositionInRack < nextULoadGroupSlotPosition && nextULoadGroupSlotPosition < baseUnitTypeUSlotPosition))
                {
                    // Lifted comparisons with a null position are false, so without a following U
                    // base unit no message is produced.
                    if (loadGroupAResult.SlotPositionInRack < baseUnitTypeUSlotPosition)
                    {
                        yield return new Message(Id, TextId, loadGroupAResult.Device, MessageType.Warning);
                    }
                }
            }
        }
    }
}
