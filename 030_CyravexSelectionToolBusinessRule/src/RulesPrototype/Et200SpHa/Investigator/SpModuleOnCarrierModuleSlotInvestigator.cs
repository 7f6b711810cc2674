/*
 * Reports an error for each ET 200SP HA device where an ET200SP module sits in a slot covered by a
 * carrier module. Per-slot results are grouped by device. For each device, the slots holding
 * ET200SPHA modules with a carrier accessory are collected, and each slot holding an ET200SP
 * module is tested against the range each carrier covers. One message is produced per offending
 * device, not per slot.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Investigator;

using General;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Results.Specific;

internal class SpModuleOnCarrierModuleSlotInvestigator : IInvestigator
{
    private const string Id = "ET200_SP_HA.SpModuleNotAllowedOnCarrierModule";
    private const string TextId = "ET200_SP_HA.SpModuleNotAllowedOnCarrierModule";

    public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        return results
            .In<IEt200SpHaDevice>()
            .Of<ModulesPerSlotResult>()
            .GroupBy(res => res.AssociatedObject)
            .Where(grp => HasSpModulesOnCarrierModule(grp.ToList()))
            .Select(grp => new Message(
                Id,
                TextId,
                grp.Key,
                MessageType.Error
            ));
    }

    private static bool HasSpModulesOnCarrierModule(IList<ModulesPerSlotResult> results)
    {
        List<(IAccessory, int)> carrierModulesWithSlotPositions = GetCarrierModulesWithSlotPositions(results).ToList();
        return GetSpModulesSlotPositions(results).ToList()
            .Any(spModulesSlotPosition =>
                CheckIfSpModuleIsPluggedOnCarrierModule(spModulesSlotPosition, carrierModulesWithSlotPositions));
    }

    private static bool CheckIfSpModuleIsPluggedOnCarrierModule(int spModulesSlotPosition,
        IEnumerable<(IAccessory, int)> carrierModulesWithSlotPositions)
    {
        foreach (var (carrierModule, slotPosBaugruppentraeger) in carrierModulesWithSlotPositions)
        {
            // A carrier at slot s with MaxModuleCount m covers slots s+1 through s+m-1. For
            // example, a carrier at slot 3 with m = 4 covers slots 4, 5 and 6, so an SP module at
            // slot 6 matches and one at slot 7 does not.
            int max = int.Parse(carrierModule.GetArticlePropertyValue("MaxModuleCount"));
            if (slotPosBaugruppentraeger < spModulesSlotPosition &&
                spModulesSlotPosition <= (max + slotPosBaugruppentraeger - 1))
            {
                return true;
            }
        }

        return false;
    }

    private static IEnumerable<int> GetSpModulesSlotPositions(IEnumerable<ModulesPerSlotResult> results)
    {
        return results
            .Where(result => result.Modules.Any(m => m.IsMemberOfArticleGroup("ET200SPModule")))
            .Select(result => result.SlotPosition);
    }

    private static IEnumerable<(IAccessory, int)> GetCarrierModulesWithSlotPositions(
        IEnumerable<ModulesPerSlotResult> results)
    {
        return results
            .Where(result => result.Modules.Any(m => m.IsMemberOfArticleGroup("ET200SPHAModule")) && result.SlotPosition > 1)
            .Select(result => (result.Modules
                .Select(m => m.Accessories().FirstOrDefault(a => a.IsMemberOfArticleGroup("CarrierModule")))
                .FirstOrDefault(), result.SlotPosition))
            .Where(accessorySlotPositionMapping => accessorySlotPositionMapping.Item1 != null);
    }
}
