using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Helper
{
    public static partial class SolutionProductHelper
    {
        /// <summary>
        /// The modules plugged in the device's racks whose boolean article property (e.g. "IsFailsafe") is true.
        /// DeviceArticlePropertyExtensions gives it in extension form.
        /// </summary>
        public static IEnumerable<Module> GetPluggedModulesInRacksByArticleProperty(Device device, string articleProperty, ISolutionGraph graph, IProductService productService)
        {
            return device.GetArticlesPluggedInRacks<Module>(graph).Where(module => productService.GetArticlePropertyValue(module.Mlfb, articleProperty).AsBool()).ToList();
        }
    }
}
