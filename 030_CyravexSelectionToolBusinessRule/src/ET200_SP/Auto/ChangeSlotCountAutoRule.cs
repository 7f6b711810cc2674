/*
 * Resizes the I/O slot area of each ET200 SP device so that the number of slots after the
 * interface module matches that module's MaxModuleCount article property. When marks the rule done
 * and walks the ET200 SP devices. For each device, OnDeviceSelected takes the first rack and
 * plugged interface module, counts the named slots to its right, computes the difference and picks
 * the last slot to keep. It queues a five-element array only if no articles sit right of that
 * slot. Then unpacks each array, trims or extends the slots on the global solution graph and
 * replaces the device subgraph.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    /// <summary>
    /// Falls bei einem ET200 SP ein Interfacemodule gesteckt ist und vom SN der anzahl der moeglichen EAs
    /// des Systems abweicht, passt die Regel die Anzahl der Slots im Device an.
    /// </summary>
    [SlotDependency]
    public class ChangeSlotCountAutoRule : BaseDeviceAutoRule
    {
        public ChangeSlotCountAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Removes all slots right of the given slot and then creates
        /// the requested number of new slots, if any.
        /// </summary>
        /// <param name="solutionGraph"></param>
        private void AdjustSlots(
            ISolutionGraph solutionGraph,
            Rack rack,
            Slot slot,
            int slotsToAddCount)
        {
            // Runs before creation, so new slots follow directly after the kept slot; when
            // shrinking, this is the step that drops the surplus slots.
            RemoveAllSlotsRightOf(slot, rack, solutionGraph);
            // A negative or zero count means only trimming, so no slots are created.
            if (slotsToAddCount > 0)
            {
                CreateNewSlots(
                    slot,
                    rack,
                    solutionGraph,
                    slotsToAddCount
                );
            }
        }

        private int CountSlotsRightOf(int slotPosition, Rack rack, ISolutionGraph deviceGraph)
        {
            // Only slots with a non-empty name count, so unnamed slots right of the interface
            // module do not lower the number to add.
            return deviceGraph.GetSlots(rack).Count(slot =>
                slot.SlotPositionInRack > slotPosition &&
                !String.IsNullOrEmpty(slot.Name));
        }

        private void CreateNewSlots(
            Slot slot,
            Rack rack,
            ISolutionGraph solutionGraph,
            int newSlotCount)
        {
            // Slot names must be decimal numbers, since Convert.ToInt32 throws otherwise; new
            // names continue from the kept slot, e.g. name "8" with two new slots gives "9" and
            // "10".
            int slotNumber = Convert.ToInt32(slot.Name);

            for (int newNameIndex = 0; newNameIndex < newSlotCount; newNameIndex++)
            {
                slotNumber++;
                var addedSlot = SolutionFactory.CreateSlot($"{slotNumber:d}");
                rack.Add(addedSlot, solutionGraph);
            }
        }

        private static int GetSlotPositionOfIm(ISolutionGraph deviceGraph, Module interfacemodule)
        {
            // The module's position comes from its first incoming slot.
            var inSlot = interfacemodule.GetSlotsIncoming(deviceGraph).FirstOrDefault();
            if (null == inSlot)
            {
                // A plugged interface module without a slot leaves no position to anchor on, so
                // the rule throws instead of guessing.
                throw new SolutionGraphException("Plugged Module does not have a Slot.");
            }
            return inSlot.SlotPositionInRack;
        }

        private int GetSlotsToAddCount(Module interfacemodule, int slotCount)
        {
            string maxModuleCountString = "MaxModuleCount";

            var maxModuleCountValue =
                ProductService.GetArticlePropertyValue(interfacemodule.Mlfb, maxModuleCountString);

            // A positive result means slots must be added, a negative one means surplus slots, and
            // zero stops the rule; e.g. MaxModuleCount 12 with 8 named slots gives 4.
            var slotsToAddCount = maxModuleCountValue.AsInt() - slotCount;

            return slotsToAddCount;
        }

        private bool IsRightSlotsEmpty(Slot currentSlot, Rack currentRack, ISolutionGraph deviceGraph)
        {
            var numberSlotsOnRack = deviceGraph.GetSlots(currentRack).Count();
            // A slot whose position plus one equals the slot count is taken as the last slot, with
            // nothing to its right, e.g. position 6 on a rack with 7 slots.
            if (currentSlot.SlotPositionInRack + 1 == numberSlotsOnRack)
            {
                return true;
            }
            // Otherwise every slot to the right must hold no articles, so a single plugged article
            // blocks the adjustment and no article is removed along with its slot.
            bool bEmpty = deviceGraph.GetSlots(currentRack)
                .Where(slot => slot.SlotPositionInRack > currentSlot.SlotPositionInRack)
                .Select(slot => slot.GetArticlesAll(deviceGraph, false))
                .All(articles => !articles.Any());

            return bEmpty;
        }

        private static bool IsValidWhenResult(Object[] whenResultArray)
        {
            // The layout must match the array built in OnDeviceSelected: graph, device, count,
            // slot, rack.
            if (5 != whenResultArray.Length)
            {
                return false;
            }
            // An entry with any null element is skipped in Then rather than failing during the
            // casts there.
            if (null == whenResultArray[0] ||
                null == whenResultArray[1] ||
                null == whenResultArray[2] ||
                null == whenResultArray[3] ||
                null == whenResultArray[4])
            {
                return false;
            }

            return true;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Only the first rack of the device is examined.
            var rack = deviceGraph.GetRacks(device).FirstOrDefault();

            // Rack is null
            if (null == rack)
            {
                return;
            }

            // The first plugged module of the Interfacemodule article group anchors the count, and
            // devices without one are left alone.
            var interfacemodule = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(
                device,
                "Interfacemodule",
                deviceGraph,
                this.ProductService).FirstOrDefault();

            // Interfacemodule is null
            if (null == interfacemodule)
            {
                return;
            }

            int slotPositionOfIm = GetSlotPositionOfIm(deviceGraph, interfacemodule);

            int slotCount = CountSlotsRightOf(slotPositionOfIm, rack, deviceGraph);

            int slotsToAddCount = GetSlotsToAddCount(interfacemodule, slotCount);
            // Zero means the slot count already matches, so no constraint is queued.
            if (0 == slotsToAddCount)
            {
                return;
            }

            // Example with the interface module at position 0 and 8 named slots to its right:
            // MaxModuleCount 6 gives delta -2 and keep 6, so position 6 is kept last and positions
            // 7 and 8 go; MaxModuleCount 10 gives delta 2 and keep 8, so two slots are appended
            // after position 8.
            var slotsToKeepCount = slotPositionOfIm + SlotsToKeepCount(slotCount, slotsToAddCount);
            var rightMostSlot = rack.GetSlot(slotsToKeepCount, deviceGraph);

            // The resize is skipped entirely if anything is plugged right of the kept slot.
            if (!IsRightSlotsEmpty(rightMostSlot, rack, deviceGraph))
            {
                return;
            }

            // IsValidWhenResult and the index reads in Then depend on this element order.
            WhenResults.Add(new RuleConstraint(
                new object[]
                {
                    deviceGraph,
                    device,
                    slotsToAddCount,
                    rightMostSlot,
                    rack
                },
                this
                ));
        }

        private void RemoveAllSlotsRightOf(Slot lastSlotToKeep, Rack rack, ISolutionGraph solutionGraph)
        {
            // The slots are materialized into a list, so RemoveSlots gets a fixed list rather than
            // a live query over the rack it modifies.
            var slots = rack.GetSlots(solutionGraph, false)
                .ToList()
                .Where(slot => slot.SlotPositionInRack > lastSlotToKeep.SlotPositionInRack)
                .ToList();

            rack.RemoveSlots(slots, solutionGraph);
        }

        private static int SlotsToKeepCount(int currentSlotCount, int slotsDelta)
        {
            // Shrinking keeps the count plus the negative delta; growing keeps all current slots,
            // because the new ones are appended after them.
            if (slotsDelta <= 0)
            {
                return currentSlotCount + slotsDelta;
            }
            return currentSlotCount;
        }

        public override void Then()
        {
            base.Then();

            // Slot changes are made on the global solution graph, while the device graph from the
            // When result is passed to ReplaceDeviceSubGraph afterwards.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (var whenResult in GetWhenResultObjects<Object[]>())
            {
                if (IsValidWhenResult(whenResult))
                {
                    ISolutionGraph deviceGraph = whenResult[0] as ISolutionGraph;
                    Device device = whenResult[1] as Device;
                    // The count was stored boxed, so it is converted back instead of read with as.
                    int slotsToAdd = Convert.ToInt32(whenResult[2]);
                    Slot rightMostSlot = whenResult[3] as Slot;
                    Rack rack = whenResult[4] as Rack;

                    AdjustSlots(solutionGraph, rack, rightMostSlot, slotsToAdd);

                    // Refreshes the device subgraph after the slot change.
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, base.FactLocator);
                }
            }
        }

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }
            // The rule is marked done before the devices are scanned, not at the end of Then as
            // CleanSlotVisibilityAutoRule, ColorCodeLabelAutoRule and DisableRackOrderAutoRule do
            // with their passed fact.
            this.MarkAsDone<ChangeSlotCountAutoRule>();

            this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);

            // Returns true even when no ET200 SP device produced a constraint, unlike the other
            // rules here, which return the IterateDevices result.
            return true;
        }
    }
}
