/*
 * Holds the list of product data identifiers found for an order number.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;

namespace Shared.Common.ApplicationServices.General.SS_FindProductsByOrdernumber
{
    public class DEV_FindProductsByOrdernumberResult : ICloneable<DEV_FindProductsByOrdernumberResult>
    {
        public IReadOnlyList<string> ProductDataIds { get; }

        public DEV_FindProductsByOrdernumberResult(IReadOnlyList<string> productDataIds)
        {
            ProductDataIds = productDataIds;
        }

        public DEV_FindProductsByOrdernumberResult Clone()
        {
            // The copy refers to the same list instance as the original, not to a new list.
            return new DEV_FindProductsByOrdernumberResult(ProductDataIds);
        }
    }
}
