/*
 * Records whether the rated and stall current checks apply, as an ICurrentCheckForMotor; equality,
 * hashing and both Clone methods use only these two flags.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainModel.Common;

public class StallCurrentCheck : EqualityComparerBase<StallCurrentCheck>, ICloneable<StallCurrentCheck>, ICurrentCheckForMotor, ICloneable<ICurrentCheckForMotor>
{
    public bool IsRatedCheck { get; }
    public bool IsStallCheck { get; }

    public StallCurrentCheck(bool isRatedCheck, bool isStallCheck)
    {
        IsRatedCheck = isRatedCheck;
        IsStallCheck = isStallCheck;
    }
    public StallCurrentCheck Clone() => new(IsRatedCheck, IsStallCheck);

    ICurrentCheckForMotor ICloneable<ICurrentCheckForMotor>.Clone() => Clone();

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        return obj is StallCurrentCheck motorCurrentCheck && IsStallCheck == motorCurrentCheck.IsStallCheck && IsRatedCheck == motorCurrentCheck.IsRatedCheck;
    }

    /// <summary>
    /// Seed 937 plus each flag's hash, 1 for true and 0 for false: rated only and stall only both
    /// give 938, and Equals then tells them apart.
    /// </summary>
    public override int GetHashCode() => 937 + IsStallCheck.GetHashCode() + IsRatedCheck.GetHashCode();
}
