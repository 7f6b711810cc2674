/*
 * Keeps two configurator modules away from power-supply items. Both overloads pass any module for
 * items outside DeviceTypes.PowerSupplies.All. For power supplies, the module name is checked
 * against ForbiddenModules.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter
{
    internal class PowerSupplyApplicationModuleFilter : IApplicationModuleFilter
    {
        private readonly IProductService _productService;

        public PowerSupplyApplicationModuleFilter(IProductService productService)
        {
            _productService = productService;
        }

        public bool IsAllowed(string module, string forMlfb)
        {
            if (!IsPowerSupplyModule(forMlfb)) { return true; }
            return !IsModuleFiltered(module);
        }

        public bool IsAllowed(string module, Device forDevice)
        {
            if (!IsPowerSupply(forDevice.DeviceTypeId)) { return true; }
            return !IsModuleFiltered(module);
        }

        /// <summary>
        /// For a power-supply device, ModularDeviceConfigurator or SitopAccessoryConfigurator gives
        /// false, and any other module, such as ArticleSelector, gives true.
        /// </summary>
        private bool IsModuleFiltered(string module)
        {
            return ForbiddenModules().Any(x => x == module);
        }

        private static IEnumerable<string> ForbiddenModules()
        {
            yield return "ModularDeviceConfigurator";
            yield return "SitopAccessoryConfigurator";
        }

        private bool IsPowerSupplyModule(string mlfb)
        {
            // An article counts as a power supply if any device type id the product service maps
            // it to (with editions filtering set to Use) is a power-supply type.
            return _productService.GetDeviceTypeIdsForArticle(mlfb, EditionsFilterMode.Use).Any(IsPowerSupply);
        }

        private bool IsPowerSupply(string deviceType)
        {
            return DeviceTypes.PowerSupplies.All.Any(t => deviceType == t);
        }
    }
}
