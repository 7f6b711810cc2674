/*
 * Gives each "ScalanceXCM300" device that has no rack of type "Central" a new rack built from a
 * Rack template resolved for this rule. OnDeviceSelected queues such device graphs. Then clones
 * the template into each queued device, assigns network interfaces and ports, and refreshes the
 * device graph. Without a template, Then changes nothing.
 */
using System.Linq;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXCM300.Auto
{
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            IterateDevices(d => d.DeviceTypeId == "ScalanceXCM300");
            // Marked done here rather than in Then, so IsDone<NotExistsRackAutoRule> in
            // SetRackInfoAutoRule is already true once this When has run, independent of Then.
            MarkAsDone<NotExistsRackAutoRule>();
            return true;
        }

        public override void Then()
        {
            base.Then();
            var globalGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var whenResults = GetWhenResultObjects<ISolutionGraph>();

            // Only the first resolved template is used; any further ones are ignored.
            var rackTemplate = FactLocator.Resolve<Rack>(this).FirstOrDefault();

            if (null == rackTemplate)
            {
                return;
            }

            foreach (var deviceGraph in whenResults)
            {
                var device = GetDevice(deviceGraph);

                var rack = SolutionFactory.CreateRack(rackTemplate.Mlfb);
                // Every template property except Id is copied, so the new rack does not take over
                // the template's Id.
                foreach (var kvPair in rackTemplate.GetPropertyDictionary().Where(n => n.Key != "Id"))
                {
                    rack.AddProperty(kvPair.Key, kvPair.Value);
                }

                // Each added rack is proposed with a quantity of one, and its order flag follows
                // the device's flag, not the template's.
                rack.ProposedOrderQuantity = 1;

                rack.RackType = rackTemplate.RackType;
                rack.IsOrder = device.IsOrder;
                rack.Name = rackTemplate.Name;

                device.Add(rack, globalGraph, 0);

                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(rack, SolutionGraph, ProductService);

                UpdateDeviceGraphForOtherRules(device);
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // All is also true for an empty rack list, so a device with no racks at all is
            // selected, as is one with only non-Central racks.
            if (deviceGraph.GetRacks(device).All(rack => rack.RackType != "Central"))
            {
                WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
            }
        }
    }
}
