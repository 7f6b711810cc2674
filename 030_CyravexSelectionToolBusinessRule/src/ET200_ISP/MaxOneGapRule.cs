/*
 * Reports an error when modules in the first rack of an ET200_ISP device sit after more than one
 * empty slot. The reserved slots at the start of the rack are skipped. The remaining slots are
 * scanned in order while empty ones are counted. The first plugged slot seen after two or more
 * empties yields one violation pointing at the latest empty slot, and then the device and its
 * graph are retracted.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class MaxOneGapRule : BaseDeviceRuleEt200Isp
    {
        public MaxOneGapRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var rack = deviceGraph.GetRacks(device).FirstOrDefault();
            if (null == rack)
            {
                return;
            }

            // Number of leading slots to skip: 2 by default, plus one for each redundancy flag
            // equal to bool.TrueString. With both flags set, slots 0 to 3 are skipped and scanning
            // starts at index 4.
            var end = 2;
            var redundantInterfaceModuleValue = device["RedundantInterfacemodule"] as string;
            if (redundantInterfaceModuleValue == bool.TrueString)
            {
                end += 1;
            }
            var redundantPowerSupplyValue = device["RedundantPowerSupply"] as string;
            if (redundantPowerSupplyValue == bool.TrueString)
            {
                end += 1;
            }


            // The counter never resets, so the empty slots need not be adjacent: the sequence
            // empty, plugged, empty, plugged already triggers at the second plugged slot.
            var countSlotsNotPlugged = 0;
            var slots = rack.GetSlots(deviceGraph).ToList();
            // Holds the last empty slot seen, which becomes the violation's Object.
            Slot containerSlot = null;
            for (var i = end; i < slots.Count; i++)
            {
                var modules = slots[i].GetArticlesAll(deviceGraph).Count();

                if (modules > 0 && countSlotsNotPlugged > 1)
                {
                    ConstraintViolations.Add(new Rule.RuleConstraintViolation
                                                 {
                                                     Parent = device,
                                                     Object = containerSlot,
                                                     Rule = this
                                                 });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    return;
                }

                if (modules == 0)
                {
                    countSlotsNotPlugged++;
                    containerSlot = slots[i];
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Only devices whose DeviceTypeId is ET200_ISP pass the filter.
            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
