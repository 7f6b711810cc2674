/*
 * Auto rule that applies default device properties to S7_300 devices in two phases.
 * OnDeviceSelected only records each device graph as a When result, and Then later takes the first
 * Device root node of each recorded graph and passes it to RuleHelper.SetDefaultDeviceProperties.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using System;
using System.Linq;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Business.Rules.S7_300.Auto
{
    public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
    {
        public SetDevicePropertiesAutoRule() : base()
        {
            this.RuleType = RuleTypes.Auto;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint() { Object = deviceGraph, Rule = this });
        }

        public override void Then()
        {
            base.Then();

            foreach (var solutionGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                // Null entries among the recorded results are skipped.
                if (null != solutionGraph)
                {
                    var device = solutionGraph.GetRootNodesOfType<Device>().FirstOrDefault();

                    if (null == device)
                    {
                        // A recorded graph without a Device root node aborts Then with a
                        // RuleException, so the passed fact is not inserted for that run.
                        throw new RuleException(this, "device is null");
                    }

                    RuleHelper.SetDefaultDeviceProperties(ProductService, device);
                }
            }

            FactLocator.Insert(new RulePassedFact<SetDevicePropertiesAutoRule>(), this);
        }

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            return IterateDevices(d => "S7_300" == d.DeviceTypeId);
        }
    }
}
