namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Graph;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Rules.Base;
    using Cyravex.Rule.Fact;

    /// <summary>
    /// Applies default device properties to the root device of each matched ET200_MP graph.
    /// </summary>
    public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
    {
        public SetDevicePropertiesAutoRule()
        {
            this.RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            this.WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            base.Then();

            // Each result is the device graph recorded in OnDeviceSelected. Null entries are
            // skipped.
            foreach (IGraph solutionGraph in this.GetWhenResultObjects<ISolutionGraph>())
            {
                if (solutionGraph == null)
                {
                    continue;
                }
                
                var device = solutionGraph.GetRootNodesOfType<Device>().FirstOrDefault();
                // A graph without a root Device is treated as an error, not skipped, because every
                // matched graph is expected to hold one.
                if (null == device)
                {
                    throw new RuleException(this, "device is null");
                }

                RuleHelper.SetDefaultDeviceProperties(this.ProductService, device);
            }
            
            // INFO: Some rules lead to drastic changes of everything. We state this rule has been run. This rule may not be temporarily revoked
            //       but has to be kept valid to end the rule scheduling.
            this.FactLocator.Insert(new RulePassedFact<SetDevicePropertiesAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(device => device.DeviceTypeId == "ET200_MP");
        }
    }
}
