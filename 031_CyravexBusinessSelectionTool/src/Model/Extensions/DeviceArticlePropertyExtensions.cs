using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>The modules in a device's racks by article property and the accessories by article group, in the extension form in which the rules ask for them.</summary>
    public static class DeviceArticlePropertyExtensions
    {
        public static IEnumerable<Module> GetPluggedModulesInRacksByArticleProperty(this Device device, string articleProperty, ISolutionGraph graph, IProductService productService)
            => SolutionProductHelper.GetPluggedModulesInRacksByArticleProperty(device, articleProperty, graph, productService);

        public static IEnumerable<Accessory> GetAccessoriesInDeviceByArticleGroups(this Device device, IEnumerable<string> articleGroups, ISolutionGraph graph, IProductService productService, IEnumerable<Accessory> accessoriesInDevice, bool intersection = false)
            => SolutionProductHelper.GetAccessoriesInDeviceByArticleGroups(device, articleGroups, graph, productService, accessoriesInDevice, intersection);
    }
}
