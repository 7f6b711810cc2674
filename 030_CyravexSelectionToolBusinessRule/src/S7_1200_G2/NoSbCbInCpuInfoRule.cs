/*
 * Adds an Info violation to an S7_1200_G2 device when the first Cpu module plugged in its racks
 * has no Signalboard or Communicationboard sub-module. A device that is null, or that has no CPU,
 * produces no violation.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2;

public class NoSbCbInCpuInfoRule : BaseDeviceRuleS71200G2
{
    public NoSbCbInCpuInfoRule()
    {
        RuleType = "Info";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device is null)
            return;

        // Only the first CPU found is checked; any further CPUs are ignored.
        var cpu = device
            .GetArticlesPluggedInRacks<Module>(deviceGraph)
            .ToList()
            .FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"));

        if (cpu is null)
            return;

        if (!HasSbCbModule(cpu, deviceGraph))
        {
            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
        }
    }

    /// <summary>
    /// Uses GetSubArticles rather than the direct variant and returns true if any sub-module is in
    /// either group. An empty set of sub-articles gives false, which triggers the violation.
    /// </summary>
    private bool HasSbCbModule(Article cpuModule, ISolutionGraph solutionGraph)
    {
        var firstSubArticles = cpuModule.GetSubArticles<Module>(solutionGraph);
        return Enumerable.Any(firstSubArticles, module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Signalboard") ||
                                 ProductService.IsMemberOfArticleGroup(module.Mlfb, "Communicationboard"));
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
    }
}
