/*
 * Identifies frequency converter product data by the base-type string kept in the base class,
 * adding type-checked equality and a clone of the same type.
 */
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.ProductData;

namespace Shared.Converter.DomainModel.FrequencyConverter.ProductData
{
    public class FreqConvProductDataId : BaseProductDataId
    {
        /// <summary>
        /// Lets Newtonsoft.Json build instances from JSON by matching a JSON property to the
        /// dataIdBasetype parameter name.
        /// </summary>
        [JsonConstructor]
        public FreqConvProductDataId(string dataIdBasetype)
            : base(dataIdBasetype)
        {
        }

        public override bool Equals(object? obj)
        {
            if (obj is not FreqConvProductDataId x)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return base.Equals(x);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns the interface type, so callers that need the concrete id cast the result, as
        /// FreqConvProductData.Clone does.
        /// </summary>
        public override IProductDataID Clone()
        {
            return new FreqConvProductDataId(DataIdBaseType);
        }
    }
}
