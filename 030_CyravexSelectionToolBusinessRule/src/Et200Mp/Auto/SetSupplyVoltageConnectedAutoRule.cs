/*
 * Sets SupplyVoltageConnected to true on at most one module of each ET200_MP device: an interface
 * module whose product has no PowerConsumptionBackplaneBus property. OnDeviceSelected queues every
 * selected device graph. Then resolves each graph's root device, picks the first module in its
 * racks that meets both conditions and sets the property on it. A passed fact for this rule is
 * inserted at the end of Then whether or not any module was changed.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Graph;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Rules.Base;
    using Cyravex.Rule.Fact;

    public class SetSupplyVoltageConnectedAutoRule : BaseDeviceAutoRule
    {
        public SetSupplyVoltageConnectedAutoRule()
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

            foreach (var graph in this.GetWhenResultObjects<ISolutionGraph>())
            {
                // Null entries are skipped, and the pattern also gives a non-null local for the
                // rest of the loop.
                if (graph is not { } solutionGraph)
                {
                    continue;
                }
                
                var device = solutionGraph.GetRootNodesOfType<Device>().FirstOrDefault();
                if (null == device)
                {
                    // A queued graph without a root Device stops the whole pass with a
                    // RuleException, before the passed fact is inserted.
                    throw new RuleException(this, "device is null");
                }

                // The null-conditional covers a null module list, leaving module null and the
                // device unchanged.
                var module = device.GetArticlesPluggedInRacks<Module>(graph)?.FirstOrDefault(
                    mod => this.ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Interfacemodule")
                        && !this.ProductService.HasProperty(mod.Mlfb, "PowerConsumptionBackplaneBus"));
                
                if (module is not null)
                {
                    module.SetProperty("SupplyVoltageConnected", true);
                }
            }

            // INFO: Some rules lead to drastic changes of everything. We state this rule has been run. This rule may not be temporarily revoked
            //       but has to be kept valid to end the rule scheduling.
            this.FactLocator.Insert(new RulePassedFact<SetSupplyVoltageConnectedAutoRule>(), this);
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
