/*
 * Looks up, in the cable database, the offset that an extension of a given power cable adds for
 * the currently selected converter products.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.Common
{
    public static class PowerCableInfoProvider
    {
        /// <summary>
        /// Get offset per 1 Meter
        /// </summary>
        /// <param name="cableOrderNumber">the cable orderNumber to get meanwhile extended power cable</param>
        /// <param name="selectedConverterInfo">The selected converter informations</param>
        public static double GetOffsetPerCableExtension(string cableOrderNumber, ISelectedConverterInfo selectedConverterInfo, IDBAdapterForCables dbAdapterForCables)
        {
            // Default offset, returned when no product is selected or when no selected product has
            // a power connection record for this cable.
            double result = 2;

            if (selectedConverterInfo.IsProductSelected())
            {
                // Products are tried in the order returned, each split into order number and short
                // options; the first non-null record wins. For example, with two products where
                // only the second matches, that record's OffsetPerCableExtension is returned.
                foreach (var orderNumberWithOptions in selectedConverterInfo.GetSelectedProducts())
                {
                    var oprHelper = new OrderNumberOperations(orderNumberWithOptions);
                    var converterRecord = dbAdapterForCables.GetPowerConnection4ConverterFromCableOrderNumber(oprHelper.GetOrderNumber(), oprHelper.GetShortOptionsAsString(), cableOrderNumber);
                    if (converterRecord != null)
                    {
                        result = converterRecord.OffsetPerCableExtension;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
