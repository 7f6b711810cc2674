/*
 * Decides for each component slot in the first rack of a Sidoor device whether it stays enabled,
 * and applies the decision through Slot.IsEnabled. OnDeviceSelected builds a slot-to-bool map and
 * wraps it in a ComponentSlotsUsabilities constraint. Then compares each entry with the slot's
 * current IsEnabled and writes only the differences. It replaces the device subgraph only when at
 * least one flag changed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sidoor.Core.Rules.ValueObjects;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules.Auto
{
    public class SetComponentSlotsUsabilitiesAutoRule : BaseDeviceAutoRule
    {
        public SetComponentSlotsUsabilitiesAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var rack = deviceGraph.GetRacks(device).FirstOrDefault();
            if(null == rack)
            {
                return;
            }

            var usabilities = new Dictionary<Slot, bool>();

            var componentSlots = rack.GetSlots(deviceGraph, false);
            // A slot is enabled when it holds an article, has no predecessor, or has a predecessor
            // that holds an article; only an empty slot after an empty predecessor is disabled.
            // Example: with slot 1 filled, slots 2 and 3 empty, and each slot's predecessor the
            // one before it, the flags are true, true, false.
            foreach(var componentSlot in componentSlots.AsEnumerable().Reverse())
            {
                var firstComponent = componentSlot.PluggedArticle(deviceGraph);
                if(null != firstComponent)
                {
                    usabilities.Add(componentSlot, true);
                    continue;
                }

                var predecessorSlot = componentSlot.GetPredecessorSlot(deviceGraph, true);
                if(null == predecessorSlot)
                {
                    usabilities.Add(componentSlot, true);
                    continue;
                }

                var predecessor = predecessorSlot.PluggedArticle(deviceGraph);
                if(null != predecessor)
                {
                    usabilities.Add(componentSlot, true);
                    continue;
                }

                usabilities.Add(componentSlot, false);
            }

            // The map is empty only when the rack has no slots; in that case no constraint is
            // added.
            if(!usabilities.Any())
            {
                return;
            }

            var once = new ComponentSlotsUsabilities(usabilities, device, deviceGraph);
            WhenResults.Add(new RuleConstraint(once, this));
        }

        public override void Then()
        {
            base.Then();
           
            foreach (var action in GetWhenResultObjects<ComponentSlotsUsabilities>())
            {
                var changed = false;
                foreach (var entry in action.Usabilities)
                {
                    // The Slot objects come from the device graph and are updated in place.
                    if (entry.Key.IsEnabled != entry.Value)
                    {
                        entry.Key.IsEnabled = entry.Value;
                        changed = true;
                    }
                }

                // The device subgraph is not rewritten when every flag already matched.
                if(changed)
                {
                    RuleHelper.ReplaceDeviceSubGraph(action.DeviceGraph, action.Device, this, SolutionGraph, FactLocator);
                }
            }

            MarkAsDone<SetComponentSlotsUsabilitiesAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => "Sidoor" == d.DeviceTypeId);
        }
    }
}
