/*
 * Auto rule that resizes the first rack of each IoLink device, and runs only after
 * NotExistsRackAutoRule is done. OnDeviceSelected works out how many slots to add or remove. It
 * queues the device graph, device, rack and both counts as one five-element array in WhenResults.
 * Then unpacks each array, adds or removes slots on the global solution graph, replaces the device
 * sub-graph and marks the rule done. A rack without modules ends with one slot, and a rack with
 * exactly one module ends with that module's extra IO-Link port count plus one.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.IoLink.Auto
{
    /// <summary>
    /// Change the number of Slots in the rack depending on
    /// the type of module in first slot.
    /// </summary>
    public class ChangeSlotCountByFirstModuleAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Slot count used when the rack has no module or the first module has no
        /// IoLinkAdditionalPortCount value.
        /// </summary>
        private const int DefaultSlotCount = 1;

        public ChangeSlotCountByFirstModuleAutoRule()
        {
            RuleType = "Auto";
        }

        private static void AddSlots(Rack currentRack, ISolutionGraph solutionGraph, int slotsToAdd)
        {
            var currentSlotPositions = currentRack.GetSlots(solutionGraph).Select(slot => slot.SlotPositionInRack).ToList();
            // One past the highest position, or 0 for an empty rack. Positions 0,1,2 give 3, and
            // two added slots are numbered 3 and 4.
            var maxSlotPosition = currentSlotPositions.Any() ? currentSlotPositions.Max() + 1 : 0;
            for (var slotIdx = 0; slotIdx < slotsToAdd; slotIdx++)
            {
                var newSlotPosition = maxSlotPosition + slotIdx;
                // Each slot is named by its position as a decimal string, such as "3".
                var newSlot = SolutionFactory.CreateSlot($"{newSlotPosition:d}");
                currentRack.Add(newSlot, solutionGraph);
            }
        }

        private int GetFirstModuleSlotCount(ISolutionGraph solutionGraph, Rack rack)
        {
            // The first module is the one whose first incoming slot has the lowest position in the
            // rack.
            var firstModule =
                rack.GetPluggedModules(solutionGraph)
                    .OrderBy(mod => mod.GetSlotsIncoming(solutionGraph).First().SlotPositionInRack).FirstOrDefault();

            if (firstModule == null)
            {
                return DefaultSlotCount;
            }

            var additionalIoLinkPortCount = ProductService.GetArticlePropertyValue(firstModule.Mlfb, "IoLinkAdditionalPortCount");
            if (!additionalIoLinkPortCount.IsNull)
            {
                // The module's own slot plus its extra ports: a property value of 3 gives 4 slots.
                return additionalIoLinkPortCount.AsInt() + 1;
            }

            return DefaultSlotCount;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var currentRack = deviceGraph.GetRacks(device).FirstOrDefault();

            if (null == currentRack)
            {
                return;
            }

            var hasPluggedModules = currentRack.GetPluggedModules(deviceGraph).Any();
            var currentSlotCount = currentRack.GetSlots(deviceGraph).Count();
            var requiredNewSlots = 0;
            var slotsToRemove = 0;


            // Without modules the rack is brought to exactly one slot: zero slots adds one, five
            // slots removes four, and one slot changes nothing.
            if (!hasPluggedModules)
            {
                if (currentSlotCount == 0)
                {
                    requiredNewSlots = 1;
                }
                else if (currentSlotCount > 1)
                {
                    slotsToRemove = currentSlotCount - 1;
                }
            }
            else
            {
                var numberOfModules = currentRack.GetPluggedModules(deviceGraph).Count();
                // With two or more modules plugged, both counts stay zero and nothing is queued.
                if (numberOfModules == 1)
                {
                    var firstModuleSlotCount = GetFirstModuleSlotCount(deviceGraph, currentRack);
                    // A negative result means there are too many slots. A first-module count of 2
                    // with 4 slots gives -2, so two slots are removed; with 1 slot it gives 1, so
                    // one slot is added.
                    var needed = firstModuleSlotCount - currentSlotCount;
                    if (needed < 0)
                    {
                        slotsToRemove = -needed;
                    }
                    else
                    {
                        requiredNewSlots = needed;
                    }
                }
            }

            // Only racks that need a change are queued, so an unchanged rack produces no
            // WhenResult.
            if (requiredNewSlots != 0 || slotsToRemove != 0)
            {
                WhenResults.Add(new RuleConstraint(new object[]{deviceGraph, device, currentRack, requiredNewSlots, slotsToRemove},this));
            }


        }

        private static void RemoveSlots(Rack rack, ISolutionGraph deviceGraph, int slotsToRemove)
        {
            // The highest-positioned slots are removed first, so slot 0 and the lower positions
            // stay.
            var slots =
                rack.GetSlots(deviceGraph).OrderByDescending(slot => slot.SlotPositionInRack)
                    .Take(slotsToRemove);
            rack.RemoveSlots(slots, deviceGraph);
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (var arguments in GetWhenResultObjects<object[]>())
            {
                // The array layout must match the five values queued in OnDeviceSelected, in the
                // same order.
                if (arguments.Length != 5)
                {
                    throw new RuleException(this, "Invalid argument count");
                }
                var actualDeviceGraph = arguments[0] as ISolutionGraph;
                var currentDevice = arguments[1] as Device;
                var currentRack = arguments[2] as Rack;
                var requiredNewSlots = Convert.ToInt32(arguments[3]);
                var slotsToRemove = Convert.ToInt32(arguments[4]);

                if (requiredNewSlots > 0)
                {
                    // Slots are changed on the global solution graph, and ReplaceDeviceSubGraph is
                    // then given both that graph and the queued device graph.
                    AddSlots(currentRack, solutionGraph, requiredNewSlots);
                }
                if (slotsToRemove > 0)
                {
                    RemoveSlots(currentRack, solutionGraph, slotsToRemove);
                }
                
                RuleHelper.ReplaceDeviceSubGraph(actualDeviceGraph, currentDevice, this, solutionGraph, FactLocator);
            }

            MarkAsDone<ChangeSlotCountByFirstModuleAutoRule>();
        }

        public override bool When()
        {
            if (!IsDone<NotExistsRackAutoRule>())
            {
                return false;
            }

            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "IoLink" == d.DeviceTypeId);
        }
    }
}
