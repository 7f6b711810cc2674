/*
 * Moves the function extender racks of "ScalanceXCM300" devices in front of the other racks.
 * OnDeviceSelected picks device graphs holding at least one rack in the "FunctionExtender" article
 * group. Then compares positions, and only when some extender does not already precede every other
 * rack does it reorder them through the global graph and refresh the device graph for later rules.
 * When always marks the rule done and returns true.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXCM300.Auto
{
    public class FunctionExtenderAutoRule : BaseExtenderAutoRule
    {
        public FunctionExtenderAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Requiring at least one extender here is what keeps the Max call in Then from running
            // on an empty list.
            if (deviceGraph.GetRacks(device).ToList().Any(IsFunctionExtender))
            {
                WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
            }
        }

        public override void Then()
        {
            base.Then();
            var globalGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (ISolutionGraph deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);

                var racks = deviceGraph.GetRacks(device).ToList();

                var functionExtenderRacks = racks.Where(IsFunctionExtender).ToList();
                var otherRacks = racks.Except(functionExtenderRacks).ToList();

                // Max throws on an empty list, but the first list always has at least one rack
                // because selection required one; the second is empty when a device has only
                // function extenders, and then counts as lying behind every extender.
                int maxFunctionalPos = functionExtenderRacks.Max(rack => rack.GetPosition(deviceGraph));
                int minOtherRackPos = otherRacks.Select(rack => rack.GetPosition(deviceGraph)).DefaultIfEmpty(int.MaxValue).Min();

                // Example: extenders at positions 0 and 1 with others at 2 and 3 give 1 < 2, so
                // the device is skipped. Extenders at 0 and 3 with others at 1 and 2 give 3 >= 1,
                // so the racks are repositioned.
                if (maxFunctionalPos < minOtherRackPos)
                {
                    continue;
                }

                SetExtendersRackPostion(globalGraph, functionExtenderRacks, otherRacks);
                UpdateDeviceGraphForOtherRules(device);
            }
        }

        public override bool When()
        {
            // A failing base check only skips iteration here; the rule is still marked done and
            // When returns true, so rules waiting on it are not blocked.
            if (base.When())
            {
                IterateDevices(device => device.DeviceTypeId == "ScalanceXCM300");
            }
            MarkAsDone<FunctionExtenderAutoRule>();
            return true;
        }

        /// <summary>
        /// Membership is decided by the product service from the rack's Mlfb, not by its RackType.
        /// </summary>
        private bool IsFunctionExtender(Rack rack)
        {
            return ProductService.IsMemberOfArticleGroup(rack.Mlfb, "FunctionExtender");
        }
    }
}
