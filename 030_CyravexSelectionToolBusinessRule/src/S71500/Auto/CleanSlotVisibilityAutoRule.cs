/*
 * Finds hidden slots whose target is a rack on S1500 devices, makes them visible, then inserts a
 * passed fact. For each selected device, OnDeviceSelected collects those slots as constraints in
 * WhenResults, and Then reads them back and sets Visible to true. With an active backplane bus,
 * only slots up to a position limit are collected and the slot named by IgnoredSlot is skipped;
 * without it, every hidden rack slot is collected.
 */
using System;
using System.Linq;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class CleanSlotVisibilityAutoRule : BaseDeviceAutoRule
    {
        private const string IgnoredSlot = "0";

        public CleanSlotVisibilityAutoRule()
        {
            RuleType = RuleTypes.Auto;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device) return;

            var slots = device.GetArticlesUnplugged<Rack>(deviceGraph).SelectMany(rack => rack.GetSlots(deviceGraph, false));
            foreach (var slot in slots)
            {
                if (!slot.Visible && slot.Target is Rack)
                {
                    if (device.GetProperty("ActiveBackplaneBus").IsTruthy())
                    {
                        if (slot.Name.Equals(IgnoredSlot, StringComparison.InvariantCultureIgnoreCase))
                            continue;

                        // The limit is the device's ActiveBackplaneBusSlots value plus two; for
                        // example, 4 slots gives a limit of 6, so a hidden rack slot at position 7
                        // stays hidden.
                        var slotLimit =  device.GetKeyValueAsInt("ActiveBackplaneBusSlots") + 2;
                        if (slot.SlotPositionInRack <= slotLimit)
                            WhenResults.Add(new RuleConstraint(slot, this));

                        continue;
                    }

                    WhenResults.Add(new RuleConstraint(slot, this));
                }
            }
        }

        public override void Then()
        {
            base.Then();

            var slots = GetWhenResultObjects<Slot>().ToList();
            foreach (var slot in slots)
                slot.Visible = true;

            FactLocator.Insert(new RulePassedFact<CleanSlotVisibilityAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
        }
    }
}
