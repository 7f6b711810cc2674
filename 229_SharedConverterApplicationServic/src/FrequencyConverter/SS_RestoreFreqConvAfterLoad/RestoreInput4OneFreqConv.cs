/*
 * Pairs a frequency converter's data id and base type with its portfolio selection settings, both
 * optional. It can be cloned field by field and compared by value. Equals and GetHashCode both use
 * exactly these two fields, so they stay consistent with each other.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_RestoreFreqConvAfterLoad;

public class RestoreInput4OneFreqConv : EqualityComparerBase<RestoreInput4OneFreqConv>, ICloneable<RestoreInput4OneFreqConv>
{
    /// <summary>
    /// Readonly, so an instance cannot be changed after construction; a change needs a new instance
    /// or a Clone.
    /// </summary>
    public readonly FreqConvDataIdAndBaseType?               DataIdAndBaseType;
    public readonly FreqConvPortfolioSelectionSettings? PortfolioSelectionSettings;

    public RestoreInput4OneFreqConv(FreqConvDataIdAndBaseType?               dataIdAndBaseType,
                                    FreqConvPortfolioSelectionSettings? portfolioSelectionSettings)
    {
        DataIdAndBaseType=              dataIdAndBaseType;
        PortfolioSelectionSettings = portfolioSelectionSettings;
    }

    public RestoreInput4OneFreqConv Clone()
    {
        // The null-conditional calls keep a missing part missing in the copy; present parts are
        // cloned through their own Clone.
        return new RestoreInput4OneFreqConv(DataIdAndBaseType?.Clone(),
                                            PortfolioSelectionSettings?.Clone());
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not RestoreInput4OneFreqConv other)
        {
            return false;
        }

        // The static object.Equals counts two nulls as equal, a single null as unequal, and
        // otherwise defers to the field's own Equals.
        if (!Equals(DataIdAndBaseType, other.DataIdAndBaseType))
        {
            return false;
        }

        if (!Equals(PortfolioSelectionSettings, other.PortfolioSelectionSettings))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// HashCode.Combine accepts null fields, so instances with missing parts still hash without
    /// error.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(DataIdAndBaseType, PortfolioSelectionSettings);
}
