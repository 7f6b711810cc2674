/*
 * Holds the identity and ratings of one frequency converter base type as an immutable value that
 * compares by content. The constructor copies the seven arguments into get-only properties, and
 * Equals and GetHashCode both read all seven. Two instances built from the same values are
 * therefore interchangeable wherever equality or hashing decides a match, for example as
 * dictionary keys.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;

public class FreqConvBasetypeInformation : EqualityComparerBase<FreqConvBasetypeInformation>
{
    public FreqConvProductDataId DataId { get; }

    public FreqConvProductId ProductId { get; }

    public string ProductFamily { get; }

    public double MaxDcLinkVoltage { get; }

    public double RatedCurrent { get; }

    public double MaxCurrent { get; }

    public string ProductFamilyShortDescription { get; }

    public FreqConvBasetypeInformation(
        FreqConvProductDataId dataId,
        FreqConvProductId productId,
        string productFamily,
        double maxDcLinkVoltage,
        double ratedCurrent,
        double maxCurrent,
        string productFamilyShortDescription)
    {
        DataId = dataId;
        ProductId = productId;
        ProductFamily = productFamily;
        MaxDcLinkVoltage = maxDcLinkVoltage;
        RatedCurrent = ratedCurrent;
        MaxCurrent = maxCurrent;
        ProductFamilyShortDescription = productFamilyShortDescription;
    }

    /// <summary>
    /// Checks the fields in declaration order and returns false at the first mismatch. The three
    /// ratings are compared with Double.IsEqual from the Significance comparison library instead of
    /// ==. Strings use the static string.Equals, which compares ordinally and treats two nulls as
    /// equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not FreqConvBasetypeInformation other) return false;
        if (!EqualityComparer<BaseProductDataId>.Default.Equals(DataId, other.DataId)) return false;
        if (!EqualityComparer<FreqConvProductId>.Default.Equals(ProductId, other.ProductId)) return false;
        if (!string.Equals(ProductFamily, other.ProductFamily)) return false;
        if (!Double.IsEqual(MaxDcLinkVoltage, other.MaxDcLinkVoltage)) return false;
        if (!Double.IsEqual(RatedCurrent, other.RatedCurrent)) return false;
        if (!Double.IsEqual(MaxCurrent, other.MaxCurrent)) return false;
        if (!string.Equals(ProductFamilyShortDescription, other.ProductFamilyShortDescription)) return false;
        return true;
    }

    public override int GetHashCode()
    {
        // Adds 7 to 21 times each component's hash code, with a null identifier or null string
        // contributing 0. For example, with every reference field null and all three ratings at
        // 0.0, every term is 0 and the result is 7.
        var hashCode = 7 + (21 * DataId?.GetHashCode() ?? 0)
                        + (21 * ProductId?.GetHashCode() ?? 0)
                        + (21 * ProductFamily?.GetHashCode() ?? 0)
                        + (21 * MaxDcLinkVoltage.GetHashCode())
                        + (21 * RatedCurrent.GetHashCode())
                        + (21 * MaxCurrent.GetHashCode())
                        + (21 * ProductFamilyShortDescription?.GetHashCode() ?? 0);
        return hashCode;
    }
}
