/*
 * Applies default device properties to S7_1500 devices. OnDeviceSelected only records each graph
 * as a when-result. Then takes the first root Device node of each recorded graph and passes it to
 * RuleHelper.SetDefaultDeviceProperties with null as the last argument. Afterwards it inserts a
 * passed fact.
 */
using System.Linq;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
    {
        public SetDevicePropertiesAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        }

        public override void Then()
        {
            base.Then();
            foreach (var solutionGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                // A null graph is skipped silently. A graph without a root Device, however, aborts
                // the whole Then with a RuleException.
                if (null == solutionGraph) continue;
                var device = solutionGraph.GetRootNodesOfType<Device>().FirstOrDefault();
                if (null == device) throw new RuleException(this, "device is null");
                // On initial creation (SolutionCreateComponent) set default device propertys on creation
                RuleHelper.SetDefaultDeviceProperties(ProductService, device, null);
            }

            // The fact is inserted once per Then call, after all graphs are handled.
            FactLocator.Insert(new RulePassedFact<SetDevicePropertiesAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }
    }
}
