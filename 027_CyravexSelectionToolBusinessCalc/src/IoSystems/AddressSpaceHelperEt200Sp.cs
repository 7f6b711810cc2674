/*
 * Computes input and output address space for modules and technology modules, preferring settings
 * chosen on the article over catalogue properties from IProductService. The energy meter methods
 * map the chosen address space option to fixed byte sizes. Normal modules try a chain of catalogue
 * properties, then fall back to the channel-count calculations in AddressSpaceHelperEt200Mp and
 * take the first non-null result. Technology modules branch on article group: count modules are
 * keyed by operation mode, and pulse modules are halved when set to one channel.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems
{
    public static class AddressSpaceHelperEt200Sp
    {
        public static ValueWithUnit EnergyMeterModuleInput(IProductService productService, Module module)
        {
            // Each matched option returns the number after "In" as bytes; for example,
            // In104Out12e3 gives 104 bytes.
            switch (GraphPropertiesHelper.GetStringProperty(module, "AdressSpace"))
            {
                case "In32Out12":
                    return ValueWithUnit.Create(32, Unit.Byte);
                case "In104Out12e3":
                    return ValueWithUnit.Create(104, Unit.Byte);
                case "In12Out12e2":
                case "In12Out12e0":
                    return ValueWithUnit.Create(12, Unit.Byte);
                case "In4Out12e1":
                    return ValueWithUnit.Create(4, Unit.Byte);
                case "In2Out2":
                    return ValueWithUnit.Create(2, Unit.Byte);
                case "InManualOut12":
                    // The manual option takes the input size from the module's own
                    // AddressSpaceInput setting, a string passed to ValueWithUnit.Create, instead
                    // of a fixed number.
                    return ValueWithUnit.Create(GraphPropertiesHelper.GetStringProperty(module, "AddressSpaceInput"),
                                                Unit.Byte);
            }

            // Any option not listed above falls back to the catalogue input size.
            return productService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput");
        }

        public static ValueWithUnit EnergyMeterModuleOutput(IProductService productService, Module module)
        {
            // Every listed option except In2Out2 yields a 12-byte output.
            switch (GraphPropertiesHelper.GetStringProperty(module, "AdressSpace"))
            {
                case "In32Out12":
                case "In104Out12e3":
                case "In12Out12e2":
                case "In12Out12e0":
                case "In4Out12e1":
                case "InManualOut12":
                    return ValueWithUnit.Create(12, Unit.Byte);
                case "In2Out2":
                    return ValueWithUnit.Create(2, Unit.Byte);
            }

            // An unmatched option falls back to the catalogue output size.
            return productService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput");
        }

        /// <summary>
        ///     Calculates address space input for modules based on the "AdressSpace" or "AdressSpaceInput" property.
        ///     Otherwise analog or digital input address space is calculated.
        /// </summary>
        public static ValueWithUnit NormalModuleInput(IProductService productService, Module module)
        {
            // Order matters here: a combined AdressSpace value wins over AdressSpaceInput, which
            // wins over computing from analog and then digital channels. A null comes back only if
            // every source is null.
            var addressSpace = productService.GetArticlePropertyValue(module.Mlfb, "AdressSpace");
            if (addressSpace.IsNull)
            {
                addressSpace = productService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput");
            }

            if (addressSpace.IsNull)
            {
                // AnalogInput returns a null in bits when the module has no AnalogInputCount,
                // which lets the digital step run next.
                addressSpace = AddressSpaceHelperEt200Mp.AnalogInput(productService, module);
            }

            if (addressSpace.IsNull)
            {
                addressSpace = AddressSpaceHelperEt200Mp.DigitalInput(productService, module);
            }

            return addressSpace;
        }

        /// <summary>
        ///     Calculates address space output for modules based on the "AdressSpace" or "AdressSpaceOutput" property.
        ///     Otherwise analog or digital output address space is calculated.
        /// </summary>
        public static ValueWithUnit NormalModuleOutput(IProductService productService, Module module)
        {
            // A module carrying a combined AdressSpace value gets that same value for both input
            // and output.
            var addressSpace = productService.GetArticlePropertyValue(module.Mlfb, "AdressSpace");
            if (addressSpace.IsNull)
            {
                addressSpace = productService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput");
            }

            if (addressSpace.IsNull)
            {
                addressSpace = AddressSpaceHelperEt200Mp.AnalogOutput(productService, module);
            }

            if (addressSpace.IsNull)
            {
                addressSpace = AddressSpaceHelperEt200Mp.DigitalOutput(productService, module);
            }

            return addressSpace;
        }

        private static ValueWithUnit TechnologyInputCountModule(IProductService productService, Article article)
        {
            // Fast mode fixes input at 4 bytes regardless of the catalogue; every other mode uses
            // the catalogue input size.
            if ("TmModeFastMode" == GraphPropertiesHelper.GetStringProperty(article, "TmOperationMode"))
            {
                return ValueWithUnit.Create(4, Unit.Byte);
            }

            return productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceInput");
        }

        private static ValueWithUnit TechnologyInputCountPulse(IProductService productService, Article article)
        {
            var addressSpace = productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceInput");

            // A one-channel configuration halves the catalogue size, so 8 bytes become 4. Two
            // channels or any other setting keeps the full value.
            switch (GraphPropertiesHelper.GetStringProperty(article, "ChannelConfiguration"))
            {
                case "Channel1":
                    return addressSpace / ValueWithUnit.Create(2, Unit.Number);
                case "Channel2":
                    return addressSpace;
                default:
                    return addressSpace;
            }
        }

        internal static ValueWithUnit TechnologyModuleInput(IProductService productService, Article article)
        {
            // The group checks run in order, so an article in both CountModule and
            // TechnologyModulePulse is handled as a count module.
            if (productService.IsMemberOfArticleGroup(article.Mlfb, "CountModule"))
            {
                return TechnologyInputCountModule(productService, article);
            }

            if (productService.IsMemberOfArticleGroup(article.Mlfb, "TechnologyModulePulse"))
            {
                return TechnologyInputCountPulse(productService, article);
            }

            return productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceInput");
        }

        internal static ValueWithUnit TechnologyModuleOutput(IProductService productService, Article article)
        {
            if (productService.IsMemberOfArticleGroup(article.Mlfb, "CountModule"))
            {
                return TechnologyOutputCountModule(productService, article);
            }

            if (productService.IsMemberOfArticleGroup(article.Mlfb, "TechnologyModulePulse"))
            {
                return TechnologyOutputPulse(productService, article);
            }

            return productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceOutput");
        }

        private static ValueWithUnit TechnologyOutputCountModule(IProductService productService, Article article)
        {
            // Fast mode reserves 0 output bytes, motion control 4 and manual mode 12, and any
            // other mode uses the catalogue output size. Unlike the count module method in
            // AddressSpaceHelperEt200Mp, nothing is doubled.
            switch (GraphPropertiesHelper.GetStringProperty(article, "TmOperationMode"))
            {
                case "TmModeMotionControl":
                    return ValueWithUnit.Create(4, Unit.Byte);
                case "TmModeManualMode":
                    return ValueWithUnit.Create(12, Unit.Byte);
                case "TmModeFastMode":
                    return ValueWithUnit.Create(0, Unit.Byte);
                default:
                    return productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceOutput");
            }
        }

        private static ValueWithUnit TechnologyOutputPulse(IProductService productService, Article article)
        {
            var addressSpace = productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceOutput");

            // This follows the same channel rule as the input side: Channel1 halves the value,
            // e.g. 4 bytes to 2.
            switch (GraphPropertiesHelper.GetStringProperty(article, "ChannelConfiguration"))
            {
                case "Channel1":
                    return addressSpace / ValueWithUnit.Create(2, Unit.Number);
                case "Channel2":
                    return addressSpace;
                default:
                    return addressSpace;
            }
        }
    }
}
