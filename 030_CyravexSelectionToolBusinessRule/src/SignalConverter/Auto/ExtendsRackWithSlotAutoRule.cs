/*
 * Trims or extends the slot lists of racks on DalrilinRelais devices. OnDeviceSelected works out,
 * per rack, how many slots to add or remove and gathers the results in one ExtendsRacksObject per
 * device. Then applies each adjustment through AdjustSlots and rewrites the device subgraph in the
 * global graph. The rule waits for NotExistsRackAutoRule, so racks and slots are already in place,
 * and it marks itself done at the end.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.SignalConverter.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.SignalConverter.Auto
{
    public class ExtendsRackWithSlotAutoRule : BaseDeviceAutoRule
    {
        #region Constructors

        public ExtendsRackWithSlotAutoRule()
        {
            RuleType = RuleTypes.Auto;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A positive count adds slots, a negative count removes that many slots, and zero leaves
        /// the rack unchanged.
        /// </summary>
        private void AdjustSlots(ISolutionGraph solutionGraph, Rack rack, int slotsToAddCount)
        {
            if (slotsToAddCount > 0)
            {
                var slots = rack.GetOrderedSlots(SolutionGraph).ToList();

                CreateNewSlots(slot: slots.FirstOrDefault(), rack: rack, solutionGraph: solutionGraph, newSlotCount: slotsToAddCount);
            }
            else if (slotsToAddCount < 0)
            {
                RemoveSlots(rack: rack, solutionGraph: solutionGraph, slotsToRemoveCount: -slotsToAddCount);
            }
        }

        private void CreateNewSlots(Slot slot, Rack rack, ISolutionGraph solutionGraph, int newSlotCount)
        {
            // Slot names are numeric strings; Convert.ToInt32 throws a FormatException for a name
            // that is not a number.
            var slotPosition = Convert.ToInt32(slot.Name);

            for (var i = 0; i < newSlotCount; i++)
            {
                // Each new slot is named one higher than the previous one, counting on from the
                // given slot's number: with slot "1" and a count of 5, the new slots are "2" to
                // "6".
                slotPosition = ++slotPosition;

                var s = $"{slotPosition:d}";
                var newSlot = SolutionFactory.CreateSlot(s);
                rack.Add(newSlot, solutionGraph);
            }
        }

        #endregion

        #region Override Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var racks = deviceGraph.GetRacks(device).ToList();

            if (!racks.Any())
            {
                return;
            }

            var extendsRacksObject = new ExtendsRacksObject(device, deviceGraph);

            // we need always 10 values
            foreach (var rack in racks)
            {
                var slots = rack.GetOrderedSlots(SolutionGraph).ToList();

                // A module in the first slot means nothing can be cut from the front, so five
                // slots are queued for adding instead.
                if (slots.First().HasModule(deviceGraph))
                {
                    extendsRacksObject.ModifySlots.Add(rack, 5);
                    continue;
                }

                var startIndee = 0;

                // The scan moves forward in steps of five. It stops when ten or fewer slots remain
                // or when one of the next six slots holds a module. Example: with 20 slots and the
                // only module at index 14, the offset goes 0, 5, 10 and stops at 10 with ten slots
                // left, so ten slots are queued for removal. A module at index 8 stops the scan at
                // offset 5 instead.
                while (true)
                {
                    var splittedSlots = slots.Skip(startIndee).ToList();

                    if (splittedSlots.Count <= 10)
                    {
                        break;
                    }

                    var existsModuleInPart = splittedSlots.Take(6).Any(slot => slot.HasModule(deviceGraph));

                    if (existsModuleInPart)
                    {
                        break;
                    }

                    startIndee += 5;
                }

                // An offset of zero means no change, so the rack gets no entry.
                if (startIndee > 0)
                {
                    extendsRacksObject.ModifySlots.Add(rack, -startIndee);
                }
            }

            // Only devices with at least one rack to change produce a When result.
            if (extendsRacksObject.ModifySlots.Any())
            {
                WhenResults.Add(new RuleConstraint(extendsRacksObject, this));
            }
        }

        private void RemoveSlots(Rack rack, ISolutionGraph solutionGraph, int slotsToRemoveCount)
        {
            var slots = rack.GetOrderedSlots(SolutionGraph).ToList();

            // A rack with ten or fewer slots is never shortened.
            if (slots.Count <= 10)
            {
                return;
            }

            // Removes from the front of the ordered list, the same slots the scan in
            // OnDeviceSelected stepped past.
            var slotsForDelete = slots.Take(slotsToRemoveCount);

            rack.RemoveSlots(slotsForDelete, solutionGraph);
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph == null)
            {
                throw new NullReferenceException(nameof(solutionGraph));
            }

            var extendsRacksObjects = GetWhenResultObjects<ExtendsRacksObject>();

            foreach (var o in extendsRacksObjects)
            {
                if (!o.ModifySlots.Any())
                {
                    continue;
                }

                o.ModifySlots.ForEach(item =>
                {
                    AdjustSlots(solutionGraph, item.Key, item.Value);
                });

                // Runs once per device, after all of its racks have been adjusted.
                RuleHelper.ReplaceDeviceSubGraph(o.DeviceGraph, o.Device, this, solutionGraph, FactLocator);
            }

            // Marked done even when nothing changed, which lets the completion gate proceed.
            MarkAsDone<ExtendsRackWithSlotAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The slots created by NotExistsRackAutoRule must exist before they can be trimmed or
            // extended.
            if (!IsDone<NotExistsRackAutoRule>())
            {
                return false;
            }

            return IterateDevices(d => d.DeviceTypeId == DeviceTypes.DalrilinRelais);
        }

        #endregion
    }
}
