/*
 * Answers questions about the modules plugged into a device's racks. Base and digital modules are
 * found by article group through SolutionProductHelper; for the base module only the first match
 * is returned, or null if there is none. The rack modules come straight from the graph without
 * filtering. A module counts as measuring when the product service places its Mlfb in either the
 * current or the current-voltage measuring group.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.IndustrialControls;

public class IndustrialControlAnalyzer : IIndustrialControlAnalyzer
{
    public Module? GetBaseModule(Device device, ISolutionGraph deviceGraph, IProductService productService)
    {
        return SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "BaseUnit", deviceGraph, productService).FirstOrDefault();
    }

    public IEnumerable<Article> GetDigitalModules(Device device, ISolutionGraph deviceGraph, IProductService productService)
    {
        return SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "DigitalModule", deviceGraph, productService);
    }

    public IEnumerable<Article> GetModulesPluggedInRacks(Device device, ISolutionGraph deviceGraph)
    {
        var plugedInRackModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
        return plugedInRackModules;
    }

    public bool IsCurrentOrVoltageMeasuringModule(IProductService productService, Article module)
    {
        return productService.IsMemberOfArticleGroup(module.Mlfb, "CurrentMeasuring") || productService.IsMemberOfArticleGroup(module.Mlfb, "CurrentVoltageMeasuring");
    }
}
