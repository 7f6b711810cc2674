/*
 * Reports an error when a controller holds more communication processors than its CPU allows. For
 * each S1500 device picked by When, the plugged modules are listed once. The first module in the
 * CPU article group supplies the limit. Modules in either the CommunicationProcessor or the
 * CMforMaxCount group are counted together. On a breach it records the limit and retracts both the
 * device and its graph.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class MaxCommunicationProcessorCountRule : BaseDeviceRuleS71500
{
    public MaxCommunicationProcessorCountRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // ToList materialises the modules because the list is scanned twice, once for the CPU and
        // once for the count.
        var pluggedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();

        var cpu = pluggedModules.FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.CPU));
        if (null == cpu)
        {
            return;
        }

        var countCommunicationProcessor = pluggedModules.Count(module =>
                                 ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.CommunicationProcessor)
                                 || ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleProperties.Values.ArticleGroup.CMforMaxCount));

        // With no processors plugged, the CPU limit is never looked up.
        if(countCommunicationProcessor == 0)
        {
            return;
        }

        var maxCommunicationProcessorCount = ProductService.GetArticlePropertyValue(cpu.Mlfb, ArticleProperties.Keys.MaxCommunicationProcessorCount);
        if (maxCommunicationProcessorCount.IsNull)
        {
            return;
        }

        // The count is wrapped as a unitless number so it can be compared with the catalog value;
        // 5 processors against a limit of 4 fails, and 4 against 4 passes.
        if (countCommunicationProcessor.As(Unit.Number) > maxCommunicationProcessorCount)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = [maxCommunicationProcessorCount]
            });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
    }
}
