/*
 * Holds one named unit of a plant configuration: a count and a list of main modules, each an
 * article number with its accessories. From the device types of those modules it derives a system
 * type key.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Builder
{
    internal class PlantConfigurationUnit : IPlantConfigurationUnit
    {
        public PlantConfigurationUnit(string name, int count)
        {
            Name = name;
            Count = count;
            Modules = new List<MainModule>();
        }
        public int Count { get; }

        public List<MainModule> Modules { get; }

        public string Name { get; }

        /// <summary>
        /// Accessories are stored as a deferred OrderBy, so they come out sorted each time they are
        /// enumerated and reflect the source sequence as it is at that moment.
        /// </summary>
        public void AddModule(string mlfb, IEnumerable<string> accessories)
        {
            Modules.Add(new MainModule()
            {
                Mlfb = mlfb,
                Accessories = accessories.OrderBy(acc => acc)
            });
        }

        /// <summary>
        /// Every module must belong to exactly one of ET200_SP or ET200_MP, and all modules to the
        /// same one; otherwise a PlantConfiguratorException is thrown. With no modules the result
        /// is the NoPeriphery key. Example: two ET200_MP modules with no interface module give the
        /// S71500 key, while adding an interface module keeps the ET200MP key.
        /// </summary>
        public string GetDeviceType(IProductService productService)
        {
            var hasInterfaceModule = false;
            var tmpModuleType = "PlantConfigurator.System.NoPeriphery";
            foreach (var mlfb in Modules.Select(m => m.Mlfb))
            {
                var isBackPlane = productService.IsMemberOfDeviceType(mlfb, "ET200_SP");
                var isCommonModule = productService.IsMemberOfDeviceType(mlfb, "ET200_MP");
                hasInterfaceModule |= productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule");

                if (isCommonModule == isBackPlane)
                {
                    throw new PlantConfiguratorException("Module not supported " + mlfb + ".");
                }

                string moduleType = isBackPlane ? "PlantConfigurator.System.ET200SP" : "PlantConfigurator.System.ET200MP";

                if ("PlantConfigurator.System.NoPeriphery" != tmpModuleType && tmpModuleType != moduleType)
                {
                    throw new PlantConfiguratorException("Multiple Device Types found.");
                }

                tmpModuleType = moduleType;
            }

            if (!hasInterfaceModule && tmpModuleType == "PlantConfigurator.System.ET200MP")
            {
                return "PlantConfigurator.System.S71500";
            }

            return tmpModuleType;
        }
    }
}
