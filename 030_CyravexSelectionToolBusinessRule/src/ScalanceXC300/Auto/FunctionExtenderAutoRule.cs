/*
 * Auto rule for ScalanceXC300 devices that checks where racks of the FunctionExtender article
 * group sit relative to the other racks. OnDeviceSelected records each device graph with at least
 * one function extender. Then compares positions; when an extender is not strictly before every
 * other rack, it repositions the extenders and updates the device graph. When waits for both rack
 * rules and marks this rule done as soon as they are done.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXC300.Auto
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
            if (deviceGraph.GetRacks(device).ToList().Any(IsFunctionExtender))
            {
                WhenResults.Add(new RuleConstraint
                {
                    Object = deviceGraph,
                    Rule = this
                });
            }
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                var racksInDevice = deviceGraph.GetRacks(device).ToList();
                var functionExtenders = racksInDevice.Where(IsFunctionExtender).ToList();
                var otherRacks = racksInDevice.Except(functionExtenders).ToList();
                // A device whose racks are all function extenders has nothing to order against and
                // is skipped. This also keeps Min from running on an empty list.
                if (!otherRacks.Any())
                    continue;

                // Example: extenders at 0 and 2 with other racks from 1 give max 2 >= min 1, so
                // they are repositioned. Extenders at 0 and 1 with others from 2 give 1 < 2, so
                // nothing changes.
                var maxPosition = functionExtenders.Max(rack => rack.GetPosition(deviceGraph));
                var minPosition = otherRacks.Min(rack => rack.GetPosition(deviceGraph));

                if (maxPosition >= minPosition)
                {
                    SetExtendersRackPostion(solutionGraph, functionExtenders, otherRacks);
                    UpdateDeviceGraphForOtherRules(device);
                }
            }
        }

        public override bool When()
        {
            if (!IsDone<NotExistsRackAutoRule>())
                return false;

            if (!IsDone<SetRackInfoAutoRule>())
                return false;

            // Even when base.When fails or no device matches, the rule is marked done and returns
            // true, so rules waiting on it are not held back.
            if (base.When())
                IterateDevices(device => device.DeviceTypeId == "ScalanceXC300");
            MarkAsDone<FunctionExtenderAutoRule>();
            return true;
        }

        private bool IsFunctionExtender(Rack rack)
        {
            return ProductService.IsMemberOfArticleGroup(rack.Mlfb, "FunctionExtender");
        }
    }
}
