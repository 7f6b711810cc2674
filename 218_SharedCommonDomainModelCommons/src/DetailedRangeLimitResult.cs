/*
 * Records a value checked against a lower and an upper bound, the two bounds, and the overall
 * ValidationResult. ValidateAndCreate runs both bound checks and combines them through
 * SumStateCalculator, while CreateWithValidationOnly builds a status-only result with all numbers
 * null. Equality follows DetailedLimitResult with one more bound. ISerializable support writes the
 * four properties under fixed names that the SerializationInfo constructor reads back.
 */
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// Contains the actual value, the rangeminlimit, rangemaxlimit, and the result of the check. (needed for per-axis control)
/// </summary>
[Serializable]
public class DetailedRangeLimitResult : EqualityComparerBase<DetailedRangeLimitResult>, ISerializable
{
    #region Constructor

    public DetailedRangeLimitResult(SZDouble? actual,
                                    SZDouble? rangeMinLimit,
                                    SZDouble? rangeMaxLimit,
                                    ValidationResult? status)
    {
        Actual = actual;
        RangeMinLimit = rangeMinLimit;
        RangeMaxLimit = rangeMaxLimit;
        Status = status;
    }

    /// <summary>
    /// Deserialization constructor that reads the same four names GetObjectData writes. Renaming an
    /// entry on only one side breaks round-tripping, since GetValue throws for a name it cannot
    /// find.
    /// </summary>
    public DetailedRangeLimitResult(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        Actual = (SZDouble?)info.GetValue("Actual", typeof(SZDouble?));
        RangeMinLimit = (SZDouble?)info.GetValue("RangeMinLimit", typeof(SZDouble?));
        RangeMaxLimit = (SZDouble?)info.GetValue("RangeMaxLimit", typeof(SZDouble?));
        Status = (ValidationResult?)info.GetValue("Status", typeof(ValidationResult?));
    }

    #endregion Constructor

    #region Properties

    public ValidationResult? Status { get; }
    public SZDouble? Actual { get; }
    public SZDouble? RangeMinLimit { get; }
    public SZDouble? RangeMaxLimit { get; }

    #endregion Properties

    #region Methods

    public static DetailedRangeLimitResult ValidateAndCreate(SZDouble value, SZDouble minLimit, SZDouble maxLimit)
    {
        // Each bound is tested separately with the library's significance-aware comparisons, so a
        // value equal to a bound passes. Example: value 5 with min 1 and max 4 gives maxResult
        // Error and minResult Ok, and GetSumState merges the two into the stored status.
        ValidationResult maxResult = Compare.Double.IsLowerOrEqual(value, maxLimit)
                                         ? ValidationResult.Ok
                                         : ValidationResult.Error;
        ValidationResult minResult = Compare.Double.IsGreaterOrEqual(value, minLimit)
                                         ? ValidationResult.Ok
                                         : ValidationResult.Error;

        var rangeMinMaxLimitResult = new DetailedRangeLimitResult(value, minLimit, maxLimit,
            SumStateCalculator.GetSumState(maxResult, minResult));
        return rangeMinMaxLimitResult;
    }

    /// <summary>
    /// Creates a DetailedRangeLimitResult only with the ValidationState Result.
    /// All other Properties are null.
    /// </summary>
    /// <param name="validation"></param>
    /// <returns></returns>
    public static DetailedRangeLimitResult CreateWithValidationOnly(ValidationResult validation)
    {
        return new DetailedRangeLimitResult(null, null, null, validation);
    }

    /// <summary>
    /// Uses the same order as DetailedLimitResult: identity, type, then Actual, RangeMinLimit and
    /// RangeMaxLimit via Compare.Double.IsEqual, and finally Nullable equality on Status, where two
    /// nulls are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not DetailedRangeLimitResult detailedLimitResult)
        {
            return false;
        }

        if (!Compare.Double.IsEqual(Actual, detailedLimitResult.Actual))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(RangeMinLimit, detailedLimitResult.RangeMinLimit))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(RangeMaxLimit, detailedLimitResult.RangeMaxLimit))
        {
            return false;
        }

        if (!Status.Equals(detailedLimitResult.Status))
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
            hash = hash * 23 + RangeMinLimit?.GetHashCode() ?? 0;
            hash = hash * 23 + RangeMaxLimit?.GetHashCode() ?? 0;
            hash = hash * 23 + Status?.GetHashCode() ?? 0;
            return hash;
        }
    }

    /// <summary>
    /// The explicit ISerializable version below checks info for null before delegating here, so
    /// callers going through the interface get ArgumentNullException for a null info.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("Status", Status, typeof(ValidationResult));
        info.AddValue("Actual", Actual, typeof(SZDouble?));
        info.AddValue("RangeMinLimit", RangeMinLimit, typeof(SZDouble?));
        info.AddValue("RangeMaxLimit", RangeMaxLimit, typeof(SZDouble?));
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        GetObjectData(info, context);
    }

    #endregion Methods
}
