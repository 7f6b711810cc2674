/*
 * Pairs a frequency-converter product data id with a base-type order number in two readonly fields
 * fixed by the constructor. Equality and hashing use both values, and Clone copies the id through
 * its own Clone while reusing the order-number string.
 */
using Shared.Common.DomainModel; 
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    /// <summary>
    /// Immutable type, created and consumed in interface request and responses.
    /// </summary>
    public class FreqConvDataIdAndBaseType : EqualityComparerBase<FreqConvDataIdAndBaseType>, ICloneable<FreqConvDataIdAndBaseType>
    {
        public readonly FreqConvProductDataId DataId;
        public readonly string BaseTypeOrderNumber;

        public FreqConvDataIdAndBaseType(FreqConvProductDataId dataId, string baseTypeOrderNumber)
        {
            DataId = dataId;
            BaseTypeOrderNumber = baseTypeOrderNumber;
        }

        /// <summary>
        /// The cloned id is cast back with as, so a Clone result of another type, or a null DataId,
        /// gives a null id in the copy. The string is reused because strings cannot be changed.
        /// </summary>
        public FreqConvDataIdAndBaseType Clone() => new FreqConvDataIdAndBaseType((this.DataId?.Clone() as FreqConvProductDataId)!, this.BaseTypeOrderNumber);

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (!(obj is FreqConvDataIdAndBaseType other))
            {
                return false;
            }
            // EqualityComparer<BaseProductDataId>.Default treats two null ids as equal and one
            // null as unequal. Otherwise it calls the id's own Equals, which can be an override in
            // the runtime type.
            if (!EqualityComparer<BaseProductDataId>.Default.Equals(this.DataId, other.DataId))
            {
                return false;
            }
            // The static string.Equals compares ordinally and accepts nulls, so two null order
            // numbers count as equal.
            if (!string.Equals(this.BaseTypeOrderNumber, other.BaseTypeOrderNumber))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Hashes the same two values that Equals compares, so equal pairs produce equal hashes.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(this.DataId, this.BaseTypeOrderNumber);

    }
}
