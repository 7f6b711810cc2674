/*
 * Auto rule that sets default device properties on each IoLink device. OnDeviceSelected only
 * queues the device graph. Then takes the first root Device of each queued graph, applies
 * RuleHelper.SetDefaultDeviceProperties with the product service, and marks the rule done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.IoLink.Auto
{
    public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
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
            var objects = GetWhenResultObjects<ISolutionGraph>();
            foreach (var obj in objects)
            {
                // A null graph is skipped, but a graph without a root Device stops Then with a
                // RuleException.
                if (null == obj)
                {
                    continue;
                }

                // If a graph has several root Device nodes, only the first is used.
                var device = obj.GetRootNodesOfType<Device>().FirstOrDefault();
                if (null == device)
                {
                    throw new RuleException(this, "device is null");
                }
                RuleHelper.SetDefaultDeviceProperties(ProductService, device);
            }
            MarkAsDone<SetDevicePropertiesAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "IoLink" == d.DeviceTypeId);
        }
    }
}
