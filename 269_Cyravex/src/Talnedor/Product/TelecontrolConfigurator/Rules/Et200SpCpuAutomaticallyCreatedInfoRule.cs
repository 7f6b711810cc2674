/*
 * Info rule that looks at the first Device of each resolved solution graph and, for ET200_SP
 * devices only, reports a module plugged in their racks that is in the "Cpu" article group and
 * carries the CpuAutomaticallyCreatedByTelecontrolAssistent property. The violation names that
 * module's MLFB.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.Rule;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Rules
{
    internal class Et200SpCpuAutomaticallyCreatedInfoRule : Rule.Rule
    {
        public Et200SpCpuAutomaticallyCreatedInfoRule()
        {
            RuleType = "Info";
        }

        public override void Then()
        {
            var graphs = FactLocator.Resolve<ISolutionGraph>(this);
            var productService = FactLocator.ResolveGlobal<IProductService>();

            foreach (var graph in graphs)
            {
                var configuration = graph.GetIdentifiables<Device>().FirstOrDefault();

                // A graph with no device gives null here, which also fails the comparison and is
                // skipped.
                if (configuration?.DeviceTypeId != "ET200_SP")
                {
                    continue;
                }

                foreach (var cpuArticle in configuration.GetArticlesPluggedInRacks<Module>(graph))
                {
                    // The marker property only has to exist; its value is not read.
                    if (productService.IsMemberOfArticleGroup(cpuArticle.Mlfb, "Cpu") && cpuArticle.GetProperty("CpuAutomaticallyCreatedByTelecontrolAssistent") != null)
                    {
                        var violation = new RuleConstraintViolation(configuration, this)
                        {
                            InvolvedObjects = new object[] { new TextId(cpuArticle.Mlfb) }
                        };
                        ConstraintViolations.Add(violation);
                        // Stops after the first match, so a graph yields at most one violation.
                        break;
                    }
                }
            }
        }
    }
}
