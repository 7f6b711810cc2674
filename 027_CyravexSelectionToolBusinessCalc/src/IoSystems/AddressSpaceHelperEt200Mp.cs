/*
 * Derives the address space a module occupies from catalogue properties fetched through
 * IProductService. The analog and digital methods read a channel count and return a null value in
 * bits when it is absent, so callers such as AddressSpaceHelperEt200Sp can chain them as
 * fallbacks. For count modules, the technology module methods double the size, and on the output
 * side the article's operation mode can replace the catalogue value.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems
{
    public static class AddressSpaceHelperEt200Mp
    {
        /// <summary>
        ///     Calculates analog input address space.
        /// </summary>
        public static ValueWithUnit AnalogInput(IProductService productService, Module module)
        {
            var analogInputCount = productService.GetArticlePropertyValue(module.Mlfb, "AnalogInputCount");
            // A missing count yields a null rather than zero, so a caller can tell "not
            // applicable" from "no channels" and try another source.
            if (analogInputCount.IsNull)
            {
                return ValueWithUnit.CreateNull(Unit.Bit);
            }

            // The result is resolution times channel count, rounded up. For example, a resolution
            // value of 16 times 8 channels gives 128.
            return (CalculationHelper.GetAnalogInputResolution(module.Mlfb, productService) * analogInputCount).Ceiling();
        }

        /// <summary>
        ///     Calculates analog output address space.
        /// </summary>
        public static ValueWithUnit AnalogOutput(IProductService productService, Module module)
        {
            var analogOutputCount = productService.GetArticlePropertyValue(module.Mlfb, "AnalogOutputCount");
            if (analogOutputCount.IsNull)
            {
                return ValueWithUnit.CreateNull(Unit.Bit);
            }

            // The product is converted to bytes before Ceiling, so a partial byte rounds up to a
            // whole byte. For example, 12 bits become 1.5 bytes and then 2 bytes.
            return (CalculationHelper.GetAnalogOutputResolution(module.Mlfb, productService) *
                    analogOutputCount).AsUnit(Unit.Byte).Ceiling();
        }

        /// <summary>
        ///     Calculates digital input address space.
        /// </summary>
        public static ValueWithUnit DigitalInput(IProductService productService, Module module)
        {
            var digitalInputCount = productService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount");
            if (digitalInputCount.IsNull)
            {
                return ValueWithUnit.CreateNull(Unit.Bit);
            }

            return (digitalInputCount * ValueWithUnit.CreateNull(Unit.Bit)).Ceiling();
        }

        /// <summary>
        ///     Calculates digital output address space.
        /// </summary>
        public static ValueWithUnit DigitalOutput(IProductService productService, Module module)
        {
            var digitalOutputCount = productService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
            if (digitalOutputCount.IsNull)
            {
                return ValueWithUnit.CreateNull(Unit.Bit);
            }

            return (digitalOutputCount * ValueWithUnit.CreateNull(Unit.Bit)).Ceiling();
        }

        internal static ValueWithUnit TechnologyModuleInput(IProductService productService, Article article)
        {
            // For count modules the catalogue input size is multiplied by a unitless 2, so a
            // listed 6 bytes becomes 12.
            if (productService.IsMemberOfArticleGroup(article.Mlfb, "CountModule"))
            {
                return productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceInput") * ValueWithUnit.Create(2, Unit.Number);
            }

            return productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceInput");
        }

        internal static ValueWithUnit TechnologyModuleOutput(IProductService productService, Article article)
        {
            if (productService.IsMemberOfArticleGroup(article.Mlfb, "CountModule"))
            {
                ValueWithUnit addressSpace;
                // The article's operation mode replaces the catalogue output size before doubling:
                // motion control gives 4 × 2 = 8 bytes, manual mode 12 × 2 = 24, and any other
                // mode the catalogue value times 2.
                switch (GraphPropertiesHelper.GetStringProperty(article, "TmOperationMode"))
                {
                    case "TmModeMotionControl":
                        addressSpace = ValueWithUnit.Create(4, Unit.Byte);
                        break;
                    case "TmModeManualMode":
                        addressSpace = ValueWithUnit.Create(12, Unit.Byte);
                        break;
                    default:
                        addressSpace = productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceOutput");
                        break;
                }

                return addressSpace * ValueWithUnit.Create(2, Unit.Number);
            }

            // Articles outside the CountModule group get the catalogue output size with no
            // doubling.
            return productService.GetArticlePropertyValue(article.Mlfb, "AdressSpaceOutput");
        }
    }
}
