/*
 * Warns when an ET200M device with an active backplane bus has an empty slot at position 3 or
 * higher followed by an occupied one. Each rack is checked on its own, with slots ordered by
 * position, and only the first such gap per rack is reported.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M
{
    public class NoGapInActiveBackplaneBusRule : BaseDeviceRuleEt200M
    {
        public NoGapInActiveBackplaneBusRule()
        {
            RuleType = RuleTypes.Warning;
        }

        /// <summary>
        /// Is called when the rule is triggered.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // Runs only when ActiveBackplaneBus is exactly the string "True";
            // NoGapBetweenModulesRule handles every other value.
            if (device["ActiveBackplaneBus"] as string != true.ToString())
            {
                return;
            }

            foreach (Rack rack in deviceGraph.GetRacks(device))
            {
                Slot gapSlot = null;
                // Filtering uses SlotPositionInRack, not the list index. For positions 3 empty, 4
                // empty and 5 occupied, gapSlot ends as position 4, and that slot is reported.
                foreach (Slot slot in rack.GetSlots(deviceGraph, false).OrderBy(s => s.SlotPositionInRack)
                    .Where(slot => slot.SlotPositionInRack >= 3))
                {
                    var articles = slot.GetArticlesAll(deviceGraph, false).ToList();
                    var slotOccupied = articles.Any();

                    if (!slotOccupied)
                    {
                        gapSlot = slot;
                    }

                    if (slotOccupied && null != gapSlot)
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Parent = device,
                            Object = gapSlot,
                            Rule = this
                        });
                        break;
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
