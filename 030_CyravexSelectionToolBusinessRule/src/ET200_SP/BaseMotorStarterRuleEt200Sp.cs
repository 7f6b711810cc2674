/*
 * Provides shared helpers for ET200_SP motor starter rules: finding free slots, locating motor
 * starters and their base units, testing base unit types, and shifting plugged modules to open a
 * slot. GetSlotsToMove collects the contiguous run of occupied slots after an insert position, and
 * MoveModules then replugs that run one slot further, so callers use them as a pair. Base unit
 * type tests go through a FailsafeMotorStarterBaseUnitHelper built from ProductService.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class BaseMotorStarterRuleEt200Sp : BaseDeviceRuleEt200Sp
    {
        /// <summary>
        /// A new helper is built on every access, so it holds no state between calls.
        /// </summary>
        private FailsafeMotorStarterBaseUnitHelper BaseUnitHelper => new(ProductService);
        
        /// <summary>
        /// Returns true when at least one empty slot exists at or after the insert position,
        /// meaning a shift has room to land.
        /// </summary>
        protected bool CanMoveSlots(ISolutionGraph deviceGraph, Rack rack, int insertSlotPosition) => deviceGraph
            .GetSlots(rack)
            .Where(slot => slot.SlotPositionInRack >= insertSlotPosition && null == deviceGraph.GetModule(slot))
            .OrderBy(slot => slot.SlotPositionInRack)
            .Count() >= 1;
        protected IEnumerable<Module> GetFailsafeMotorStartersWithBuTypeMs6(ISolutionGraph deviceGraph, IEnumerable<Module> failsafeMotorStarterModules) => failsafeMotorStarterModules
            .Where(failsafeMotorStarterModule => HasMotorStarterBaseUnitType("MS6", failsafeMotorStarterModule, deviceGraph));
 
        protected Module GetModuleOnSlot(ISolutionGraph deviceGraph, Slot slot) => slot.PluggedModule(deviceGraph);
      
        /// <summary>
        /// Uses only the device's first rack, skips the slot named "100" and returns the first slot
        /// with no module, or null when every other slot is occupied.
        /// </summary>
        protected Slot GetNextFreeSlot(ISolutionGraph deviceGraph, Device device) =>
            (from slot in device
                    .GetArticlesUnplugged<Rack>(deviceGraph)
                    .First()
                    .GetSlots(deviceGraph)
                    .Where(slot => 100.ToString() != slot.Name)
                let module = slot.PluggedModule(deviceGraph)
                where null == module
                select slot)
            .FirstOrDefault();

        /// <summary>
        /// Every slot holding one of the two base units listed in HasMotorStarterBuMs8Ms9 needs its
        /// predecessor slot to hold a motor starter base unit with one of the four listed part
        /// numbers; one failure returns false. A rack with no such slot returns true.
        /// </summary>
        protected bool IsMototrstarterBaseUnitMs8Ms9Allowed(ISolutionGraph deviceGraph, Device device)
        {
            foreach (var slot in device.GetArticlesUnplugged<Rack>(deviceGraph).First().GetSlots(deviceGraph)
                         .Where(slot => HasMotorStarterBuMs8Ms9(deviceGraph, slot)))
            {
                var motorStarterBaseUnit = slot
                    .GetPredecessorSlot(deviceGraph)
                    .GetArticlesAll(deviceGraph, IsMotorstarterBaseUnit).FirstOrDefault();

                if (null == motorStarterBaseUnit || (!motorStarterBaseUnit.Mlfb.Equals("3RK1908-0AP00-0GP0") &&
                                                     !motorStarterBaseUnit.Mlfb.Equals("3RK1908-0AP00-0HP0") &&
                                                     !motorStarterBaseUnit.Mlfb.Equals("3RK1908-0AP00-0JP0") &&
                                                     !motorStarterBaseUnit.Mlfb.Equals("3RK1908-0AP00-0KP0")))
                    return false;
            }

            return true;
        }

        private bool IsMotorstarterBaseUnit(Article article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "MotorStarterBaseUnit");

        private bool HasMotorStarterBuMs8Ms9(ISolutionGraph deviceGraph, Slot slot)
        {
            var motorStarterBaseUnit = slot.GetArticlesAll(deviceGraph, IsMotorstarterBaseUnit).FirstOrDefault();
            return null != motorStarterBaseUnit &&
                   (motorStarterBaseUnit.Mlfb.Equals("3RK1908-0AP00-0HP0") || motorStarterBaseUnit.Mlfb.Equals("3RK1908-0AP00-0JP0"));
        }

        /// <summary>
        /// Yields occupied slots after the insert position in ascending order and stops at the
        /// first empty one. Example: insert at 2 with modules at 3 and 4 and slot 5 empty yields 3
        /// and 4, not later modules.
        /// </summary>
        protected IEnumerable<Slot> GetSlotsToMove(ISolutionGraph deviceGraph, Rack rack, int insertSlotPosition)
        {
            var slots = deviceGraph
                .GetSlots(rack)
                .Where(slot => slot.SlotPositionInRack > insertSlotPosition)
                .OrderBy(slot => slot.SlotPositionInRack)
                .ToList();

            foreach (var slot in slots)
            {
                if (null != deviceGraph.GetModule(slot))
                    yield return slot;
                else break;
            }
        }

        protected bool HasFirstMotorstarterBuMs10Accessory(ISolutionGraph deviceGraph, Device device)
        {
            var firstMotorStarterModule = GetFirstMotorstarter(deviceGraph, device);

            return null != firstMotorStarterModule && HasMotorStarterBaseUnitType("MS10", firstMotorStarterModule, deviceGraph);
        }

        /// <summary>
        /// Picks the motor starter with the lowest slot position, or null when the device has none.
        /// </summary>
        private Module GetFirstMotorstarter(ISolutionGraph deviceGraph, Device device)
        {
            var motorStarterModules = device
                .GetPluggedModulesInRacksByArticleGroup("MotorStarter", deviceGraph, ProductService)
                .OrderBy(module => module.GetSlotIncoming(deviceGraph).SlotPositionInRack);
            return motorStarterModules.FirstOrDefault();
        }

        /// <summary>
        /// Only the first accessory in the BaseUnit group is tested; a motor starter without one
        /// never matches any type.
        /// </summary>
        private bool HasMotorStarterBaseUnitType(string baseUnitType, Article failsafeMotorstarter, ISolutionGraph deviceGraph)
        {
            // Derzeit nehme ich an, dass es nur noch eine bUE für den FS-Anlauf geben wird
            var baseUnit = failsafeMotorstarter.GetAccessories(deviceGraph).ToList().FirstOrDefault(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "BaseUnit"));
            if (null == baseUnit)
                return false;

            return BaseUnitHelper.CheckBaseUnitType(baseUnit, baseUnitType);
        }

        /// <summary>
        /// Moves each module in slotsToMove into its successor slot, working from the last slot
        /// back so no module is overwritten. It does nothing when the list is empty or the last
        /// slot has no successor. It expects slotsToMove to cover every position from first to
        /// last, since each step looks up the slot at i - 1.
        /// </summary>
        protected static void MoveModules(ISolutionGraph solutionGraph, ICollection<Slot> slotsToMove)
        {
            // Slots zur neuen Belegung ermitteln
            var slotToFreeAt = slotsToMove.Count > 0 ? slotsToMove.Last().GetSuccessorSlot(solutionGraph) : null;
            if (null != slotToFreeAt && slotsToMove.Count > 0)
            {
                var slotPositionToFreeFrom = slotsToMove.First().SlotPositionInRack;
                var slotPositionToFreeAt = slotToFreeAt.SlotPositionInRack;
                // Example: slots 3 and 4 with successor 5 give i = 5, moving the module from 4 to
                // 5, then i = 4, moving the module from 3 to 4, which leaves slot 3 free.
                for (var i = slotPositionToFreeAt; i > slotPositionToFreeFrom; i--)
                {
                    var slotToFreeModuleFrom = slotsToMove.FirstOrDefault(slot => slot.SlotPositionInRack == i - 1);
                    var module = solutionGraph.GetModule(slotToFreeModuleFrom);
                    slotToFreeModuleFrom.GetSuccessorSlot(solutionGraph).RePlug(module, solutionGraph);
                }
            }
        }
    }
}
