/*
 * Reads the maximum input or output address space of an article. Each public method first maps the
 * device type to a property tag using the matching table below, then passes the article number and
 * that tag to the product service.
 */
using System.Collections.Generic;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper
{
    static class DatabasePropertiesHelper
    {
        public static ValueWithUnit GetMaxAddressSpaceInputByte(ServiceWrapper serviceWrapper, string deviceType, string mlfb)
        {
            // The dictionary indexer throws KeyNotFoundException for any device type that is not
            // in the table.
            var propertyTag = DeviceTypeToMaxAddressSpaceInput[deviceType];
            return serviceWrapper.ProductService.GetArticlePropertyValue(mlfb, propertyTag);
        }

        public static ValueWithUnit GetMaxAddressSpaceOutputByte(ServiceWrapper serviceWrapper, string deviceType, string mlfb)
        {
            var propertyTag = DeviceTypeToMaxAddressSpaceOutput[deviceType];
            return serviceWrapper.ProductService.GetArticlePropertyValue(mlfb, propertyTag);
        }

       /// <summary>
       /// ET200_MP maps to the same tag here and in the output table, so its input and output
       /// lookups read one shared property.
       /// </summary>
       private static readonly IDictionary<string, string> DeviceTypeToMaxAddressSpaceInput = new Dictionary<string, string>
       {
            { "S7_1500", "AdressSpaceInput" },
            { "S7_1200", "AdressSpaceInput" },
            { "ET200_SP", "MaxAdressSpaceInput" },
            { "ET200_MP", "MaxAdressSpace" },
       };

        private static readonly IDictionary<string, string> DeviceTypeToMaxAddressSpaceOutput = new Dictionary<string, string>
       {
            { "S7_1500", "AdressSpaceOutput" },
            { "S7_1200", "AdressSpaceOutput" },
            { "ET200_SP", "MaxAdressSpaceOutput" },
            { "ET200_MP", "MaxAdressSpace" },
       };

    }
}
