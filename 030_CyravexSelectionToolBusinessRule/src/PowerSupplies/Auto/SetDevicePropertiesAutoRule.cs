/*
 * Auto rule that applies default device properties to power supply devices. When iterates devices
 * whose type is in the power supply type list and returns the result of that iteration.
 * OnDeviceSelected only stores each device graph as a result. Then takes the first root Device of
 * each graph, throws if there is none, applies the defaults and marks the rule done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto
{
    public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
    {
        private const string ContextName = "DcUps";

        public SetDevicePropertiesAutoRule()
        {
            RuleType = "Auto";
        }

        public override bool When()
        {
            if (base.When())
            {
                return IterateDevices(
                    d => DeviceTypes.PowerSupplies.GetAll().Contains(d.DeviceTypeId));
            }

            return false;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // base.OnDeviceSelected is not called; the graph is only queued for Then.
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        }

        public override void Then()
        {
            base.Then();

            foreach (var whenResult in GetWhenResultObjects<ISolutionGraph>())
            {
                if (whenResult is ISolutionGraph deviceGraph)
                {
                    var device = deviceGraph.GetRootNodesOfType<Device>().FirstOrDefault();

                    if (null == device)
                    {
                        throw new RuleException(this, "device is null");
                    }

                    string contextName = null;

                    // Only SitopSystem and PowerSupply devices get the DcUps context; every other
                    // power supply type passes a null context name.
                    if (device.DeviceTypeId.Equals("SitopSystem") || device.DeviceTypeId.Equals("PowerSupply"))
                    {
                        contextName = ContextName;
                    }

                    RuleHelper.SetDefaultDeviceProperties(ProductService, device, contextName);
                }
            }

            MarkAsDone<SetDevicePropertiesAutoRule>();
        }
    }
}
