/*
 * Auto rule that inserts a load-group fact for each selected ET200_SP device. OnDeviceSelected
 * queues each device that can be resolved from its graph into WhenResults. Then runs the base step
 * and reads those devices back. It builds each fact with a LoadGroupsHelper tied to the global
 * solution graph, and finishes with a RulePassedFact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    [SlotDependency]

    public class FindLoadGroupsAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// A null graph, or a graph that yields no device, adds no constraint, so that device gets
        /// no load-group fact.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (deviceGraph == null)
            {
                return;
            }
            var device = GetDevice(deviceGraph);

            if (device == null)
            {
                return;
            }

            WhenResults.Add(new RuleConstraint(device, this));
        }

        public override void Then()
        {
            base.Then();
            ExecuteAutoRule();
        }
        private void ExecuteAutoRule()
        {
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var devices = GetWhenResultObjects<Device>();

            // One helper instance serves every queued device and always works against the global
            // graph, not the per-device graph.
            var loadGroupsHelper = new Helper.LoadGroupsHelper(ProductService, solutionGraph);
            foreach (var device in devices)
            {
                var loadGroupFact = loadGroupsHelper.GetLoadGroupFact(device);
                FactLocator.Insert(loadGroupFact, this);
            }
            // The pass fact is inserted even when no device was queued.
            FactLocator.Insert(new RulePassedFact<FindLoadGroupsAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
