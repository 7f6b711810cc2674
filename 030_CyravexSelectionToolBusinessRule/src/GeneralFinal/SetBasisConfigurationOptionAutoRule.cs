/*
 * Assigns interface modules and failsafe modules in the racks of devices with ConfigurationControl
 * set to the project's base configuration option. When passes those devices to IterateDevices, and
 * OnDeviceSelected queues each device graph unconditionally. Then processes the queued graphs and
 * marks the rule done.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class SetBasisConfigurationOptionAutoRule : BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            ConfigurationOption basisConfigurationOption =
                ConfigurationOptionHelper.GetBaseConfigurationOption(SolutionGraph);

            var subGraphs = GetWhenResultObjects<ISolutionGraph>();
            foreach (ISolutionGraph subGraph in subGraphs)
            {
                Device device = GetDevice(subGraph);

                // A module qualifies when it is in the Interfacemodule group or its IsFailsafe
                // product property is true. It must also not yet be flagged
                // BasisConfigurationOptionSet; the flag set below keeps later runs from assigning
                // it again.
                var result = device.GetArticlesPluggedInRacks<Module>(subGraph).Where(
                    module => (ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") ||
                              ProductService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool())
                              && !module.GetBooleanProperty("BasisConfigurationOptionSet")).ToList();

                if (result.Any())
                {
                    result.ForEach(
                        module => ConfigurationOptionHelper.AssignToConfigurationOption(SolutionGraph,
                            basisConfigurationOption, module));
                    result.ForEach(module => module.SetProperty("BasisConfigurationOptionSet", true, true));

                    // The subgraph is replaced only when at least one module was assigned, so
                    // devices left unchanged are not rewritten.
                    RuleHelper.ReplaceDeviceSubGraph(subGraph, device, this, SolutionGraph, FactLocator);
                }
            }

            this.MarkAsDone<SetBasisConfigurationOptionAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
                return false;
            return IterateDevices(device => device.GetBooleanProperty("ConfigurationControl"));
        }
    }
}
