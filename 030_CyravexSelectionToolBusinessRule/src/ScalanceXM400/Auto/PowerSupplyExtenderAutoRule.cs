/*
 * Repositions the power supply racks of "ScalanceXM400" devices that have a rack in both the
 * "PowerSupply" and "ExtenderModule" article groups. OnDeviceSelected queues such devices and
 * inserts a passed fact for any device without one. Then calls SetExtendersRackPostion for each
 * queued device with its device graph, replaces the subgraph in the global graph and inserts the
 * passed fact. When waits for three rules of this namespace.
 */
using System;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXM400.Auto
{
    public class PowerSupplyExtenderAutoRule : BaseExtenderAutoRule
    {
        public PowerSupplyExtenderAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // A single rack must belong to both groups; separate power supply and extender racks
            // do not qualify.
            if (deviceGraph.GetRacks(device).ToList().Any(rack => ProductService.IsMemberOfArticleGroup(rack.Mlfb, "PowerSupply") && ProductService.IsMemberOfArticleGroup(rack.Mlfb, "ExtenderModule")))
            {
                WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });

                return;
            }

            // Runs once for each device that is not selected; the early return above skips it for
            // selected devices, whose fact comes from Then.
            FactLocator.Insert(new RulePassedFact<PowerSupplyExtenderAutoRule>(), this);
        }

        public override void Then()
        {
            base.Then();
            var globalGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (ISolutionGraph deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {                
                var device = GetDevice(deviceGraph);
                
                var racks = deviceGraph.GetRacks(device).ToList();

                // The split uses PowerSupply membership alone, so every power supply rack goes
                // into the first list and all other racks into the second.
                var powerSupplyRack = racks.Where(rack => ProductService.IsMemberOfArticleGroup(rack.Mlfb, "PowerSupply")).ToList();
                
                // Except is deferred, so it is evaluated when SetExtendersRackPostion enumerates
                // it, against the list built above.
                var extendersRack = racks.Except(powerSupplyRack);

                // There is no position check first, so every queued device is handed to
                // SetExtendersRackPostion.
                SetExtendersRackPostion(deviceGraph, powerSupplyRack, extendersRack);

                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, globalGraph, FactLocator);
            }

            FactLocator.Insert(new RulePassedFact<PowerSupplyExtenderAutoRule>(), this);
        }

        public override bool When()
        {
            if (!IsDone<NotExistsRackAutoRule>())
                return false;

            if (!IsDone<SetRackInfoAutoRule>())
                return false;

            if (!IsDone<FunctionExtenderAutoRule>())
                return false;

            // Once the three prerequisites are done, When returns true even if the base check
            // fails and no device is iterated.
            if (base.When())
            {
                IterateDevices(device => device.DeviceTypeId == "ScalanceXM400");
            }

            return true;
        }
    }
}
