/*
 * Reports an error when either of the two slots next to an RFID module in a rack is occupied. Only
 * devices with extension units are considered, and only those with an RFID module plugged into a
 * rack are queued in OnDeviceSelected. Then walks each rack, finds the slot of each RFID module
 * and asks CheckIfRfidSlotsAreEmpty whether the neighbouring slots are free. The search direction
 * depends on where the RFID slot sits in the rack.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class ControlElementsOnRfidSlotsRule : BaseDeviceRuleIpc
    {
        /// <summary>
        /// This is the number of neighbouring slots that must stay empty beside an RFID module.
        /// </summary>
        private const int SlotsToProof = 2;

        public ControlElementsOnRfidSlotsRule()
            : base()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// The slot position is used as an index into the rack's slot list. For a rack with 5
        /// slots, position 2 gives 2+2 &lt; 5, so slots 3 and 4 are checked. Position 3 gives 5
        /// &gt;= 5, so slots 2 and 1 are checked.
        /// </summary>
        private bool CheckIfRfidSlotsAreEmpty(Tuple<Slot, List<Slot>> rfidSlotAndAllSlots, ISolutionGraph deviceGraph)
        {
            if (rfidSlotAndAllSlots.Item1.SlotPositionInRack + SlotsToProof < rfidSlotAndAllSlots.Item2.Count)
            {
                return CheckIfSlotAreEmpty(rfidSlotAndAllSlots, deviceGraph, (position, index) => position + index);
            }

            if (rfidSlotAndAllSlots.Item1.SlotPositionInRack + SlotsToProof >= rfidSlotAndAllSlots.Item2.Count)
            {
                return CheckIfSlotAreEmpty(rfidSlotAndAllSlots, deviceGraph, (position, index) => position - index);
            }

            // Every position takes one of the branches above, so this is not reached.
            return true;
        }

        /// <summary>
        /// slotsCounter turns the RFID position and a step from 1 to SlotsToProof into a list
        /// index. The check stops with false at the first slot that holds a module.
        /// </summary>
        private static bool CheckIfSlotAreEmpty(Tuple<Slot, List<Slot>> rfidSlotAndAllSlots, ISolutionGraph deviceGraph, Func<int, int, int> slotsCounter)
        {
            for (var i = 1; i <= SlotsToProof; i++)
            {
                if (rfidSlotAndAllSlots.Item2[slotsCounter(rfidSlotAndAllSlots.Item1.SlotPositionInRack, i)].HasModule(deviceGraph))
                {
                    return false;
                }
            }

            return true;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Devices with no RFID article plugged into a rack are not queued, so Then never sees
            // them.
            var devicesWithRfid = GetDevice(deviceGraph).GetArticlesAllPluggedInRacks<Article>(deviceGraph).Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Rfid"));
            if (!devicesWithRfid) return;

            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                var deviceRacks = device.GetArticlesUnplugged<Rack>(deviceGraph);

                foreach (var rack in deviceRacks)
                {
                    var deviceRfids = rack.GetPluggedModules(deviceGraph).ToList().Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Rfid")).ToList();
                    var slotsFromRack = rack.GetSlots(deviceGraph).ToList();
                    var rfidSlots = deviceRfids.Select(module => module.GetSlotIncoming(deviceGraph));

                    foreach (var rfidSlot in rfidSlots)
                    {
                        var rfidSlotAndAllSlots = new Tuple<Slot, List<Slot>>(rfidSlot, slotsFromRack);

                        if (!CheckIfRfidSlotsAreEmpty(rfidSlotAndAllSlots, deviceGraph))
                        {
                            // One violation is added for each RFID module with an occupied
                            // neighbour, so one device can be reported more than once.
                            ConstraintViolations.Add(new RuleConstraintViolation
                            {
                                Object = device,
                                Rule = this
                            });
                        }
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits().Contains(d.DeviceTypeId));
        }
    }
}
