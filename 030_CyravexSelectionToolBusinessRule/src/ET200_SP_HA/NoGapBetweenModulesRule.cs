/*
 * Warns when an ET200_SP_HA rack has an empty slot followed later by a plugged one. When waits for
 * the auto-rule gate, lets IterateDevices drive OnDeviceSelected over every rack of each matching
 * device, then marks itself done. Each rack reports at most one gap.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class NoGapBetweenModulesRule : BaseDeviceRuleEt200SpHa
    {
        public NoGapBetweenModulesRule()
        {
            RuleType = RuleTypes.Warning;
        }

        private void CheckRack(Device device, Rack rack)
        {
            var slots = rack.GetSlots(SolutionGraph, descending: false);
            // Holds the latest empty slot seen and is not reset after a plugged slot, so an
            // earlier empty slot still counts.
            Slot gap = null;
            foreach (var slot in slots)
            {
                var isPlugged = slot.GetArticlesAll(SolutionGraph).Any();

                if (isPlugged == false)
                {
                    gap = slot;
                    continue;
                }

                // Passes on only when an empty slot came before this plugged one; for slots
                // plugged, empty, empty, plugged, the violation names the third slot, the last
                // empty one.
                if (gap != null == false || !isPlugged) continue;

                var violation = new RuleConstraintViolation
                {
                    Parent = device,
                    Object = gap,
                    Rule = this,
                    InvolvedObjects = [gap]
                };

                ConstraintViolations.Add(violation);
                // Ending here keeps each rack to a single warning.
                return;
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var gpDevice = GetDevice(deviceGraph);

            foreach (var rack in SolutionGraph.GetRacks(gpDevice))
            {
                CheckRack(gpDevice, rack);
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;
            if (!IsDone<AllAutoRulesCompletedRule>()) return false;
            IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");

            MarkAsDone<NoGapBetweenModulesRule>();

            return true;
        }
    }
}
