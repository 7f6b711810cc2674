using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>The modules in a device's racks by article group, in the extension form in which the calculation and filter services ask for them.</summary>
    public static class DeviceArticleGroupExtensions
    {
        public static IEnumerable<Module> GetPluggedModulesInRacksByArticleGroup(this Device device, string articleGroup, ISolutionGraph graph, IProductService productService)
            => SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, articleGroup, graph, productService);

        public static IEnumerable<Module> GetPluggedModulesInRacksByArticleGroups(this Device device, IEnumerable<string> articleGroups, ISolutionGraph graph, IProductService productService, bool intersection = false)
            => SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, articleGroups, graph, productService, intersection);
    }
}
