/*
 * Records which overload checks apply, high and low, with their optional currents, as an
 * ICurrentCheckForMotor. Equals compares the flags exactly and the currents through
 * Compare.Double.IsEqual, and both Clone methods return a new instance with the same four values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.Common;

public class OverloadCurrentCheck : EqualityComparerBase<OverloadCurrentCheck>, ICloneable<OverloadCurrentCheck>, ICurrentCheckForMotor, ICloneable<ICurrentCheckForMotor>
{
    public bool IsHighOverload { get; }
    public bool IsLowOverload { get; }
    public double? HighOverLoadCurrent { get; }
    public double? LowOverLoadCurrent { get; }

    public OverloadCurrentCheck(bool isHighOverload, bool isLowOverload, double? highOverLoadCurrent,
        double? lowOverLoadCurrent)
    {
        IsHighOverload = isHighOverload;
        IsLowOverload = isLowOverload;
        HighOverLoadCurrent = highOverLoadCurrent;
        LowOverLoadCurrent = lowOverLoadCurrent;
    }

    public OverloadCurrentCheck Clone() => new(IsHighOverload, IsLowOverload, HighOverLoadCurrent, LowOverLoadCurrent);

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        return obj is OverloadCurrentCheck motorCurrentCheck && IsLowOverload.Equals(motorCurrentCheck.IsLowOverload) &&
               IsHighOverload.Equals(motorCurrentCheck.IsHighOverload) &&
               Siemens.Sizer.Significance.Compare.Double.IsEqual(LowOverLoadCurrent,
                   motorCurrentCheck.LowOverLoadCurrent) &&
               Siemens.Sizer.Significance.Compare.Double.IsEqual(HighOverLoadCurrent,
                   motorCurrentCheck.HighOverLoadCurrent);
    }

    /// <summary>
    /// Sums a seed of 941 with each part's hash; a null current adds 0, so high true, low false and
    /// both currents null give 941 + 1 + 0 + 0 = 942.
    /// </summary>
    public override int GetHashCode() => 941 + IsHighOverload.GetHashCode() + IsLowOverload.GetHashCode() +
                                          HighOverLoadCurrent.GetHashCode() + LowOverLoadCurrent.GetHashCode();

    /// <summary>
    /// Lets callers holding the interface get a copy through the typed Clone.
    /// </summary>
    ICurrentCheckForMotor ICloneable<ICurrentCheckForMotor>.Clone() => Clone();
}
