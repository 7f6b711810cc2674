/*
 * Keeps the number of slots to the right of an S7_1200 CPU equal to the CPU's MaxModuleCount
 * article property. OnDeviceSelected finds the first module whose article groups contain "Cpu" and
 * counts the slots after it. On a mismatch it stores graph, device, count value, CPU slot and rack
 * as one five-element WhenResults entry. Then replays those entries, removes surplus slots or
 * creates missing ones, and copies the device subgraph into the global solution graph. The passed
 * fact is inserted at the end whether or not anything changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200.Auto
{
    public class ChangeSlotCountByCpuAutoRule : BaseDeviceAutoRule
    {
        #region Constructors

        public ChangeSlotCountByCpuAutoRule() : base()
        {
            this.RuleType = "Auto";
        }

        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Counts every slot of the rack positioned after currentSlot, filled or empty; a CPU at
        /// position 1 with slots at 2 to 9 gives 8.
        /// </summary>
        private int CountRightSlots(Slot currentSlot, Rack rack, ISolutionGraph deviceGraph)
        {
            return deviceGraph.GetSlots(rack).Count(slot => slot.SlotPositionInRack > currentSlot.SlotPositionInRack);
        }

        /// <summary>
        /// Adds up to newSlotCount slots at consecutive positions from startSlotPosition, using the
        /// slot types the product service lists for this rack and device type.
        /// </summary>
        private void CreateNewSlots(Rack currentRack, ISolutionGraph solutionGraph, Device currentDevice, int startSlotPosition, int newSlotCount)
        {
            // Alle möglichen Slots holen
            List<SlotType> slotCollection = ProductService.GetSlotTypes(currentRack.Mlfb, currentDevice.DeviceTypeId).ToList();

            for (int i = 0; i < newSlotCount; i++)
            {
                int newSlotPosition = startSlotPosition + i;
                SlotType slotType = slotCollection.FirstOrDefault(item => item.SlotPositionInRack == newSlotPosition);
                // Stops at the first position that has no slot type, so fewer than newSlotCount
                // slots are created once the rack runs out of positions.
                if (slotType == null)
                {
                    break;
                }

                Slot newSlot = SolutionFactory.CreateSlot(slotType);
                currentRack.Add(newSlot, solutionGraph);
            }
        }
        #region Overrides of BaseDeviceRule
        /// <summary>
        /// Racks and slots are scanned in order, and the scan ends at the first CPU module found.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = this.GetDevice(deviceGraph);
            IEnumerable<Rack> racks = deviceGraph.GetRacks(device);
            foreach (Rack rack in racks)
            {
                IEnumerable<Slot> slotsRack = deviceGraph.GetSlots(rack);
                foreach (Slot slot in slotsRack)
                {
                    Module module = deviceGraph.GetModule(slot);
                    if (null == module)
                    {
                        continue;
                    }

                    List<string> articleGroupNames = this.ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                    // A module with no article groups aborts the rule with a RuleException.
                    if (!articleGroupNames.Any())
                    {
                        throw new RuleException(this, "article groups are null or empty");
                    }

                    if (articleGroupNames.Contains("Cpu"))
                    {
                        var maxModuleInSlotValue = this.ProductService.GetArticlePropertyValue(module.Mlfb, "MaxModuleCount");
                        // A CPU without a MaxModuleCount value is likewise treated as an error.
                        if (maxModuleInSlotValue.IsNull)
                        {
                            throw new RuleException(this, "max module count is null or empty");
                        }
                        if (articleGroupNames.Any(item => item == "Cpu"))
                        {
                            // The object order graph, device, value, slot, rack must match the
                            // indices that Then reads back.
                            if (CountRightSlots(slot, rack, deviceGraph) != maxModuleInSlotValue.AsInt())
                            {
                                // Wenn die Cpu mehr oder weniger als Module einstecken kann, als
                                // sie Slots zum einstecken hat, dann soll eine neue Cpu verwendet werden
                                this.WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, maxModuleInSlotValue, slot, rack }, this));
                            }

                            // The method returns after the first CPU even when the counts already
                            // match.
                            return;
                        }
                    }
                }
            }
        }
        // Entfernt die rechten Slots vom currentRack ab der startSlotPosition
        private void RemoveRightSlots(Rack currentRack, ISolutionGraph solutionGraph, int startSlotPosition)
        {
            // Every slot at or beyond startSlotPosition is removed from the rack in the global
            // graph.
            List<Slot> rightSlots = currentRack.GetSlots(solutionGraph,false).ToList().Where(slot => slot.SlotPositionInRack >= startSlotPosition).ToList();
            currentRack.RemoveSlots(rightSlots, solutionGraph);
        }
        /// <summary>
        /// Adjusts the number of slots right of the CPU to the
        /// maximum module count of the CPU.
        /// </summary>
        public override void Then()
        {
            base.Then();
            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
            {

                // The global graph is required because both the slot changes and the replaced
                // subgraph are applied to it.
                throw new NullReferenceException("solutionGraph");
            }

                foreach (object[] cObjects in this.GetWhenResultObjects<object[]>())
                {
                // Entries that do not have the five-element shape are ignored.
                if (cObjects.Length != 5)
                {
                    continue;
                }

                ISolutionGraph deviceGraph = cObjects[0] as ISolutionGraph;
                Device device = cObjects[1] as Device;
                int maxModuleInSlot = ((ValueWithUnit)cObjects[2]).AsInt();
                Slot cpuSlot = cObjects[3] as Slot;
                Rack currentRack = cObjects[4] as Rack;

                if (null != deviceGraph
                    && null != device
                    && null != cpuSlot
                    && null != currentRack)
                {
                        // Despite its name, this list holds every slot right of the CPU;
                        // filledRightSlots narrows it to slots that carry articles.
                        List<Slot> allNotEmptyRightSlots = deviceGraph.GetSlots(currentRack).Where(slot => slot.SlotPositionInRack > cpuSlot.SlotPositionInRack).ToList();
                        
                    var countRightSlots = allNotEmptyRightSlots.Count;
                    var filledRightSlots = allNotEmptyRightSlots.Where(item => item.GetArticlesAll(deviceGraph).Any()).ToList();

                    // maxSlotPosition is the rightmost filled slot, or the CPU's own position if
                    // none is filled.
                    var maxSlotPosition = cpuSlot.SlotPositionInRack;
                    if (filledRightSlots.Count > 0)
                    {
                        maxSlotPosition = filledRightSlots.Max(slot => slot.SlotPositionInRack);
                    }

                    // Resizing happens only when no filled slot lies beyond CPU position plus
                    // MaxModuleCount, so plugged modules are never cut off. CPU at 1 with
                    // MaxModuleCount 3 and a module in slot 6: 6 > 4, nothing changes. CPU at 1
                    // with 8 right slots and MaxModuleCount 3 but the rightmost module at 3: slots
                    // from 5 on are removed.
                    if (maxSlotPosition <= cpuSlot.SlotPositionInRack + maxModuleInSlot && countRightSlots != maxModuleInSlot)
                    {
                        // Entweder mehr oder weniger Slots als notwendig
                        if (countRightSlots > maxModuleInSlot)
                        {
                            // Mehr Slots als notwendig
                            int startSlotPosition = cpuSlot.SlotPositionInRack + maxModuleInSlot + 1;
                            RemoveRightSlots(currentRack, solutionGraph, startSlotPosition);
                        }
                        else
                        {
                            // Weninger Slots als notwendig
                            int startSlotPosition = cpuSlot.SlotPositionInRack + countRightSlots + 1;
                            // With the CPU at 1, 2 right slots and MaxModuleCount 8, creation
                            // starts at position 4 and 6 slots are requested.
                            int newSlotCount = maxModuleInSlot - countRightSlots;

                            CreateNewSlots(currentRack, solutionGraph, device, startSlotPosition, newSlotCount);
                        }

                        // Das gesamte Ergebnis im globalen Graph ersetzen
                        RuleHelper.ReplaceDeviceSubGraph(deviceGraph,device, this, solutionGraph, FactLocator);
                    }
                }
            }

            this.FactLocator.Insert(new RulePassedFact<ChangeSlotCountByCpuAutoRule>(), this);
        }

        /// <summary>
        /// Gets a value indicating whether the rules condition is satisfied
        /// and therefore the consequence can be executed.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Das Device im Netzwerk ist die Steuerung!
             return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }

        #endregion
        #endregion // Methods
    }
}
