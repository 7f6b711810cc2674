/*
 * Holds one checked value together with the limit it was checked against and the resulting
 * ValidationResult, all three optional and fixed at construction. Equality compares the two
 * numbers through the significance-aware Compare.Double.IsEqual and the status exactly. The
 * EqualityComparerBase parent lets an instance also serve as a comparer for collections of this
 * type.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// Contains the actual value, the limit and the result of the check. (needed for per-axis control)
/// </summary>
public class DetailedLimitResult : EqualityComparerBase<DetailedLimitResult>
{
    #region Constructor

    public DetailedLimitResult(SZDouble? actual,
                               SZDouble? limit,
                               ValidationResult? status)
    {
        Actual = actual;
        Limit = limit;
        Status = status;
    }

    #endregion Constructor

    #region Methods

    /// <summary>
    /// Checks reference identity first, then type, then each number through Compare.Double.IsEqual
    /// rather than ==, so the test follows that library's significance rules. The status comes last
    /// and uses nullable equality, where two nulls match.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not DetailedLimitResult detailedLimitResult)
        {
            return false;
        }

        if (!Compare.Double.IsEqual(Actual, detailedLimitResult.Actual))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(Limit, detailedLimitResult.Limit))
        {
            return false;
        }

        if (Status != detailedLimitResult.Status)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            int hash = 17;
            hash = hash * 23 + Actual?.GetHashCode() ?? 0;
            hash = hash * 23 + Limit?.GetHashCode() ?? 0;
            hash = hash * 23 + Status?.GetHashCode() ?? 0;
            return hash;
        }
    }

    #endregion Methods

    #region Properties

    public SZDouble? Actual { get; }

    public SZDouble? Limit { get; }

    public ValidationResult? Status { get; }

    #endregion Properties
}
