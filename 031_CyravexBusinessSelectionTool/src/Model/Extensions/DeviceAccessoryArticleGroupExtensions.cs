using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>Extension form of <see cref="SolutionProductHelper.GetAccessoryInDeviceByArticleGroup"/>: the accessories of the device's modules in one article group.</summary>
    public static class DeviceAccessoryArticleGroupExtensions
    {
        public static IEnumerable<Accessory> GetAccessoryInDeviceByArticleGroup(this Device device, string articleGroup, ISolutionGraph graph, IProductService productService)
            => SolutionProductHelper.GetAccessoryInDeviceByArticleGroup(device, articleGroup, graph, productService);
    }
}
