/*
 * Looks up the maximum input or output address space for an article number in the product
 * catalogue. Both public methods share one private lookup that differs only in the property key.
 * Pure interface modules instead read a single combined value.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems
{
    internal static class AddressSpaceHelperEt200
    {
        public static ValueWithUnit GetMaxAddressSpaceInput(string mlfb, IProductService productService)
        {
            return GetMaxAddressSpace(mlfb, productService, "MaxAdressSpaceInput");
        }

        public static ValueWithUnit GetMaxAddressSpaceOutput(string mlfb, IProductService productService)
        {
            return GetMaxAddressSpace(mlfb, productService, "MaxAdressSpaceOutput");
        }

        private static ValueWithUnit GetMaxAddressSpace(string mlfb, IProductService productService, string propertyKey)
        {
            // An article in both the Interfacemodule and Cpu groups skips this branch and uses the
            // direction-specific key like any other article.
            if (productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule") &&
                !productService.IsMemberOfArticleGroup(mlfb, "Cpu"))
            {
                return productService.GetArticlePropertyValue(mlfb, "MaxAdressSpace");
            }

            return productService.GetArticlePropertyValue(mlfb, propertyKey);
        }
    }
}
