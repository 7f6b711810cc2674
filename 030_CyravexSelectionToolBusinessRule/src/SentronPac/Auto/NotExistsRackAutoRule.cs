/*
 * Adds a rack to SentronPac devices that have none. OnDeviceSelected keeps only device graphs
 * whose rack list is null or empty. Then clones a template Rack fact registered for this rule into
 * each of those devices and rewrites that device's part of the global solution graph. A pass fact
 * is inserted at the end whether or not a template was found.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.SentronPac.Auto
{
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        #region Constructors

        public NotExistsRackAutoRule()
        {
            RuleType = RuleTypes.Auto;
        }

        #endregion

        #region Override Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var existsRacks = deviceGraph.GetRacks(device);

            // A device with at least one rack is skipped, so racks that already exist are never
            // duplicated.
            if (existsRacks != null && existsRacks.Any())
            {
                return;
            }

            WhenResults.Add(new RuleConstraint() { Object = deviceGraph, Rule = this });
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var deviceGraphs = GetWhenResultObjects<ISolutionGraph>();

            // Only the first Rack registered for this rule serves as the template; without one, no
            // rack is added to any device.
            var existsRack = FactLocator.Resolve<Rack>(this).FirstOrDefault();

            if (null != existsRack)
            {
                foreach (var graph in deviceGraphs)
                {
                    var device = GetDevice(graph);

                    var rack = SolutionFactory.CreateRack(existsRack.Mlfb);

                    // Every property except Id is copied, so the new rack keeps its own identity
                    // instead of taking the template's.
                    foreach (var prop in existsRack.GetPropertyDictionary().Where(n => n.Key != "Id"))
                    {
                        rack.AddProperty(prop.Key, prop.Value);
                    }

                    rack.ProposedOrderQuantity = 1;
                    rack.RackType = existsRack.RackType;
                    // The order flag follows the owning device, not the template.
                    rack.IsOrder = device.IsOrder;
                    rack.Name = existsRack.Name;
                    device.Add(rack, solutionGraph);

                    // Rewrites the device's part of the global graph once the rack is attached.
                    RuleHelper.ReplaceDeviceSubGraph(graph, device, this, solutionGraph, FactLocator);
                }
            }

            // This sits outside the template check, so the rule counts as passed even when no rack
            // was created.
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => DeviceTypes.PowerDistribution.SentronPac == d.DeviceTypeId);
        }

        #endregion
    }
}
