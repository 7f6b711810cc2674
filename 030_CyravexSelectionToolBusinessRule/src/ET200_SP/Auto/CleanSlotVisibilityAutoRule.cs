using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using System.Linq;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    /// <summary>
    /// This rule makes all unvisible Slot visually visible
    /// </summary>
    public class CleanSlotVisibilityAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Sets every hidden slot on the device's racks to visible. Only slots whose target is a
        /// Rack are included.
        /// </summary>
        public CleanSlotVisibilityAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// For each rack and slot -> make slot visually visible
        /// </summary>
        /// <param name="deviceGraph"></param>
        /// <returns></returns>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Device in Tree selected
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Select each unvisible slot of the Trees Racks => check Targets are (slots) racks
            var allInvisibleSlots = device.GetArticlesUnplugged<Rack>(deviceGraph)
                .SelectMany(rack => rack.GetSlots(deviceGraph, false))
                .Where(e => !e.Visible && e.Target is Rack);

            foreach (var slot in allInvisibleSlots)
            {
                WhenResults.Add(new RuleConstraint(slot, this));
            }
        }

        public override void Then()
        {
            base.Then();

            // Copied into a list before the slots are changed, so the enumeration is not read
            // while visibility is being set.
            foreach (var slot in GetWhenResultObjects<Slot>().ToList())
            {
                slot.Visible = true;
            }
            
            // The pass fact is inserted even when no slot was hidden, so the completion rule is
            // not held up.
            FactLocator.Insert(new RulePassedFact<CleanSlotVisibilityAutoRule>(), this);
        }
        
        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            return IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
