/*
 * Adds a template rack to every "ScalanceXF200" device that has no racks at all. OnDeviceSelected
 * queues empty devices, and Then copies a Rack template resolved for this rule into each one, then
 * replaces the device's subgraph in the global graph. The passed fact is inserted in every case,
 * so SetRackInfoAutoRule, which requires it, is not held back when no template is found.
 */
using System;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXF200.Auto
{
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            // Only a completely empty device qualifies; a device that already has any rack,
            // Central or not, is left alone.
            if (!deviceGraph.GetRacks(device).ToList().Any())
            {
                WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
            }
        }

        public override void Then()
        {
            base.Then();
            var globalGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var whenResults = GetWhenResultObjects<ISolutionGraph>();

            // Only the first resolved template is used.
            var rackTemplate = FactLocator.Resolve<Rack>(this).FirstOrDefault();
            
            if (null != rackTemplate)
            {
                foreach (var deviceGraph in whenResults)
                {
                    var device = GetDevice(deviceGraph);

                    var rack = SolutionFactory.CreateRack(rackTemplate.Mlfb);
                    // Every template property except Id is copied, so the template's Id is not
                    // carried over.
                    foreach (var kvPair in rackTemplate.GetPropertyDictionary().Where(n => n.Key != "Id"))
                    {
                        rack.AddProperty(kvPair.Key, kvPair.Value);
                    }
                    rack.ProposedOrderQuantity = 1;

                    rack.RackType = rackTemplate.RackType;
                    rack.IsOrder = device.IsOrder;
                    rack.Name = rackTemplate.Name;

                    device.Add(rack, globalGraph, 0);
                    // Called once per device, after the rack is attached, so each device's change
                    // is carried into the global graph.
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, globalGraph, FactLocator);
                }
            }

            // This sits outside the template check, so the fact is published even when no rack was
            // created.
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Unlike the 24 V rule, this rule's When returns the IterateDevices result itself.
            return IterateDevices(d => "ScalanceXF200" == d.DeviceTypeId);
        }
    }
}
