/*
 * Reports an error when a slot of an ET200M device with an active backplane bus holds more than
 * one bus module, or when a two-slot bus module from the left neighbour already reaches into it.
 * OnDeviceSelected walks every slot of every rack and uses LeftModuleBusModuleCoversCurrentSlot
 * for the neighbour case. The first hit adds one violation, retracts the device and graph, and
 * stops.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class TwoBusModulesInActiveBackplaneBusSlotRule : BaseDeviceRuleEt200M
    {
        public TwoBusModulesInActiveBackplaneBusSlotRule()
        {
            RuleType = RuleTypes.Error;
        }

        /// <summary>
        /// Returns true only when three things hold: the predecessor slot holds a bus module whose
        /// SlotCount is 2, that module is not recorded on two other slots, and it is not this
        /// slot's own target. For example, a SlotCount 2 module plugged only into the left slot has
        /// one incoming slot, so it is taken to cover this one.
        /// </summary>
        private bool LeftModuleBusModuleCoversCurrentSlot(ISolutionGraph deviceGraph, Slot slot)
        {
            Slot leftFirstSlot = slot.GetPredecessorSlot(deviceGraph, true);

            if (null == leftFirstSlot)
            {
                return false;
            }

            var articlesPluggedInSlot = leftFirstSlot.GetArticlesAll(deviceGraph, false);
            var busModule = articlesPluggedInSlot
                .FirstOrDefault(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "BusModule"));

            if (busModule == null)
            {
                return false;
            }

            var slotCount = ProductService.GetArticlePropertyValue(busModule.Mlfb, "SlotCount");
            // A missing SlotCount, or any value other than 2, means the neighbour is not counted
            // as covering this slot.
            if (slotCount.IsNull || slotCount != 2.As(Unit.Number))
            {
                return false;
            }

            var busModuleSlots = busModule.GetSlotsIncoming(deviceGraph).ToList();
            if (busModuleSlots.Count == 2 && busModuleSlots.All(busModuleSlot => busModuleSlot != slot))
            {
                //the BM only occupies the left slot, so the left BM doesn't cover the right slot
                return false;
            }
            // left BM covers just one slot
            if (slot.Target as Accessory == busModule)
            {
                return false;
            }

            return true;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            if (device["ActiveBackplaneBus"] as string != true.ToString())
            {
                return;
            }

            foreach (Rack rack in deviceGraph.GetRacks(device))
            {
                foreach (Slot slot in rack.GetSlots(deviceGraph, false))
                {
                    var busModules = slot.GetArticlesAll(deviceGraph, false).Where(
                        article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "BusModule")).ToList();

                    // A single bus module passes unless the left neighbour's bus module also
                    // covers this slot. Two or more fail at once, without the neighbour being
                    // consulted.
                    if (busModules.Any() &&
                        (busModules.Count > 1 || LeftModuleBusModuleCoversCurrentSlot(deviceGraph, slot)))
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Object = device,
                            Rule = this
                        });
                        FactLocator.Retract(device);
                        FactLocator.Retract(deviceGraph);

                        // Returning here leaves the remaining slots and racks unchecked, so at
                        // most one violation is added per call.
                        return;
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }
    }
}
