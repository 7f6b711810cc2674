/*
 * Decides whether an application module may be shown for an article number or a device of the
 * SitopSystem device type. Items outside that type always pass. For matching items, each IsAllowed
 * overload defers to IsModuleFiltered, which compares the module name with ForbiddenModules.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter
{
    internal class DcUpsApplicationModuleFilter : IApplicationModuleFilter
    {
        private readonly IProductService _productService;

        public DcUpsApplicationModuleFilter(IProductService productService)
        {
            _productService = productService;
        }

        public bool IsAllowed(string module, string forMlfb)
        {
            if (!IsDcUpsModule(forMlfb)) { return true; }
            return !IsModuleFiltered(module);
        }

        public bool IsAllowed(string module, Device forDevice)
        {
            if (!IsDcUps(forDevice.DeviceTypeId)) { return true; }
            return !IsModuleFiltered(module);
        }

        private bool IsModuleFiltered(string module)
        {
            return ForbiddenModules().Any(x => x == module);
        }

        private static IEnumerable<string> ForbiddenModules()
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// True when any device type id the product service reports for the article (with editions
        /// filtering set to Use) is SitopSystem, or when the article is in the PseudoArticle group.
        /// The device overload checks only the device type id and has no pseudo-article test.
        /// </summary>
        private bool IsDcUpsModule(string mlfb)
        {
            return _productService.GetDeviceTypeIdsForArticle(mlfb, EditionsFilterMode.Use).Any(IsDcUps) ||
                   IsPseudoArticle(mlfb);
        }

        private bool IsPseudoArticle(string mlfb)
        {
            return _productService.IsMemberOfArticleGroup(mlfb, "PseudoArticle");
        }

        private static bool IsDcUps(string deviceType)
        {
            return deviceType == "SitopSystem";
        }
    }
}
