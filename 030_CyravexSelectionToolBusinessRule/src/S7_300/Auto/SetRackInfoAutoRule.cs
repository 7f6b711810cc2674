/*
 * Auto rule that gives each rack of an S7_300 device a rack type and lets
 * RuleHelper.SetAndChangeSlots adjust its slots. If any rack reports changed slots, the device's
 * subgraph in the global graph is replaced once after all racks are processed, and Then inserts
 * the rule's passed fact.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_300.Auto
{
    public class SetRackInfoAutoRule : BaseDeviceAutoRule
    {
        public SetRackInfoAutoRule() : base()
        {
            this.RuleType = RuleTypes.Auto;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var globalGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var device = GetDevice(deviceGraph);

            var deviceRacks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList<Rack>();

            // A device without racks is left untouched.
            if (deviceRacks.Count < 1)
            {
                return;
            }

            bool deviceSubGraphNeedsToBeReplaced = false;
            foreach (var rack in deviceRacks)
            {
                if (string.IsNullOrEmpty(rack.RackType))
                {
                    // The Central count is taken again for each rack, so types set earlier in the
                    // loop count. Example: with two untyped racks, the first becomes Central and
                    // the second Extension.
                    var centralRacksCount = deviceRacks.Count(ra => ra.RackType == "Central");
                    rack.RackType = centralRacksCount < 1 ? "Central" : "Extension";
                }
                bool rackSlotsChanged;
                RuleHelper.SetAndChangeSlots(ProductService, globalGraph, device, rack, out rackSlotsChanged);
                // The flags are OR-accumulated, so a single changed rack triggers the replacement.
                deviceSubGraphNeedsToBeReplaced |= rackSlotsChanged;
            }

            if (deviceSubGraphNeedsToBeReplaced)
            {
                RuleHelper.ReplaceDeviceSubGraph(
                    oldDeviceSubGraph: deviceGraph,
                    device: device,
                    rule: this,
                    solutionGraph: globalGraph,
                    factLocator: FactLocator);
            }
        }

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            return IterateDevices(d => "S7_300" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
        }
    }
}
