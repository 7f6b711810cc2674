/*
 * Holds the required RMS and maximum current of a load as init-only values; both stay null when an
 * initializer leaves them out.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainModel.Common;

public sealed class SimpleLoadCurrents : EqualityComparerBase<SimpleLoadCurrents>, ICloneable<SimpleLoadCurrents>
{
    public double? RequiredRmsCurrent { get; init; }

    public double? RequiredMaxCurrent { get; init; }

    public SimpleLoadCurrents Clone() => new()
    {
        RequiredRmsCurrent = RequiredRmsCurrent,
        RequiredMaxCurrent = RequiredMaxCurrent
    };

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Both currents go through Compare.Double.IsEqual; as the class is sealed, the type
        // pattern can match only SimpleLoadCurrents itself.
        return obj is SimpleLoadCurrents result &&
               Compare.Double.IsEqual(RequiredRmsCurrent, result.RequiredRmsCurrent) &&
               Compare.Double.IsEqual(RequiredMaxCurrent, result.RequiredMaxCurrent);
    }

    public override int GetHashCode()
        => HashCode.Combine(RequiredRmsCurrent, RequiredMaxCurrent);
}
