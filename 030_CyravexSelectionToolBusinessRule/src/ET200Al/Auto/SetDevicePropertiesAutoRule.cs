/*
 * Sets default device properties on every selected ET200_AL device. OnDeviceSelected queues each
 * device graph as it is. Then takes the first root Device of each non-null graph and passes it,
 * with the product service, to RuleHelper.SetDefaultDeviceProperties, then inserts a pass fact.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al.Auto
{
    public class SetDevicePropertiesAutoRule
        : BaseDeviceAutoRule
    {

        public SetDevicePropertiesAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            base.Then();

            var graphes = GetWhenResultObjects<ISolutionGraph>().ToList();

            foreach (var graph in graphes)
            {
                if (graph is null)
                {
                    continue;
                }

                var device = graph.GetRootNodesOfType<Device>().FirstOrDefault();

                // A graph without a root Device stops Then with a RuleException, so the pass fact
                // below is not inserted.
                if (null == device)
                {
                    throw new RuleException(this, "device is null");
                }

                RuleHelper.SetDefaultDeviceProperties(this.ProductService, device);
            }

            FactLocator.Insert(new RulePassedFact<SetDevicePropertiesAutoRule>(), this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_AL" == d.DeviceTypeId);
        }
    }
}
