/*
 * Reports an error for devices carrying the CreatedBySizer key that lack a sizer base Cpu.
 * OnDeviceSelected queues only such devices. Then raises a violation and retracts the device and
 * graph when the device has no SizerBasisCpuMlfb value and no sizer-created article in its racks
 * is a Cpu.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseSizerNotChangeableRule : PureBaseDeviceRule
{
    public BaseSizerNotChangeableRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (!device.ContainsKey("CreatedBySizer")) return;

        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    public override void Then()
    {
        var graphs = GetWhenResultObjects<ISolutionGraph>();

        foreach (var graph in graphs)
        {
            var device = GetDevice(graph);
            
            //If property isn't set, the user is trying to change a Sizer device. Trigger violation.
            if (
                string.IsNullOrEmpty(GraphPropertiesHelper.GetStringProperty(device, "SizerBasisCpuMlfb"))
                && device.GetArticlesAllPluggedInRacks<Article>(graph)
                    .Where(article => article.ContainsKey("CreatedBySizer"))
                    .ToList()
                    .FirstOrDefault(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu")) is null
            )
            {
                // Reached, for example, when SizerBasisCpuMlfb is empty and the only sizer-created
                // articles are non-Cpu modules. Either a non-empty value or one sizer-created Cpu
                // prevents it.
                ConstraintViolations.Add(
                    new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this
                    });

                FactLocator.Retract(device);
                FactLocator.Retract(graph);
            }
        }
    }
}
