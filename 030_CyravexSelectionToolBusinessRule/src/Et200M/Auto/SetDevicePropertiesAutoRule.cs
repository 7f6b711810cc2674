/*
 * Applies default properties to each selected ET200_M device graph. OnDeviceSelected only queues
 * the device graph as a RuleConstraint in WhenResults. Then later walks those queued graphs and
 * takes the first root Device of each. It sets that device's defaults, copies a true
 * redundant-interface flag into ActiveBackplaneBus, and finally records that the rule passed.
 */
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto
{
    public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
    {
        public SetDevicePropertiesAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            this.WhenResults.Add(new RuleConstraint
                                 {
                                     Object = deviceGraph,
                                     Rule = this
                                 });
        }

        public override void Then()
        {
            base.Then();
            foreach (var obj in GetWhenResultObjects<ISolutionGraph>())
            {
                if (obj is null)
                {
                    continue;
                }

                // Only the first root Device is used, and a graph without one is an error rather
                // than being skipped.
                var device = obj.GetRootNodesOfType<Device>().FirstOrDefault();

                if (device is null)
                {
                    throw new RuleException(this, "device is null");
                }

                RuleHelper.SetDefaultDeviceProperties(ProductService, device);

                // The value is compared as text, so only the exact string bool.TrueString ("True")
                // is copied; any other value leaves ActiveBackplaneBus unchanged.
                var hasRedundantInterfacemodule = device["RedundantInterfacemodule"] as string;

                if (hasRedundantInterfacemodule == bool.TrueString)
                {
                    device["ActiveBackplaneBus"] = hasRedundantInterfacemodule;
                }
            }
            FactLocator.Insert(new RulePassedFact<SetDevicePropertiesAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }
    }
}
