/*
 * Immutable overload sizing result holding the utilization and its error limit, plus optional
 * time, cycle count and per-cycle accumulation values. It also carries a display flag for showing
 * those values as lower bounds and a flag marking that a PT overload result is included. Instances
 * are built through constructor chaining, copied by Clone or CopyWithPtOverloadResult, compared
 * with significance-aware double checks, and serialized by hand so that unset optional values
 * leave no entry. The serialization constructor walks the entries actually present, which is what
 * lets those omitted entries come back as null.
 */
using Siemens.Sizer.Significance;
using System;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Text.Json.Serialization;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// Serializable together with ISerializable routes formatters through GetObjectData and the
/// protected SerializationInfo constructor instead of copying fields directly.
/// </summary>
[Serializable]
public class DimensioningResultsOverload : EqualityComparerBase<DimensioningResultsOverload>, ISerializable, ICloneable<DimensioningResultsOverload>
{
    #region Properties

    /// <summary>
    /// Overload Utilization
    /// </summary>
    public double OverloadUtilization { get; }

    /// <summary>
    /// Overload Utilization Limit
    /// </summary>
    public double OverloadUtilizationErrorLimit { get; }

    /// <summary>
    /// Time until overload, null for axis
    /// </summary>
    public double? TimeUntilOverload { get; }

    /// <summary>
    /// Cycle until overload, filled for axis
    /// </summary>
    public int? CyclesUntilOverload { get; }

    /// <summary>
    /// yes if calculated value is shall be displayed as "> YY"
    /// </summary>
    public bool ShowCyclesAndTimeWithGreaterThen { get; }

    /// <summary>
    /// Time per cycle, filled for Axis
    /// </summary>
    public double? AccumulationPerCycle { get; }

    /// <summary>
    /// true if PT Overload result is included in the sizing result.
    /// </summary>
    public bool IncludesPtOverloadResult { get; }

    #endregion Properties

    #region Constructor

    /// <summary>
    /// Construct DimensioningResultsOverload for Axis
    /// </summary>
    /// <param name="overloadUtilization"></param>
    /// <param name="overloadUtilizationErrorLimit"></param>
    /// <param name="timeUntilOverload"></param>
    /// <param name="cyclesUntilOverload"></param>
    /// <param name="showCyclesAndTimeWithGreaterThen"></param>
    /// <param name="accumulationPerCycle"></param>
    public DimensioningResultsOverload(double overloadUtilization,
                                       double overloadUtilizationErrorLimit,
                                       double? timeUntilOverload = null,
                                       int? cyclesUntilOverload = null,
                                       bool showCyclesAndTimeWithGreaterThen = false,
                                       double? accumulationPerCycle = null)
    {
        // All optional arguments default to null or false, so new DimensioningResultsOverload(80,
        // 100) yields a result with only the utilization and limit set.
        OverloadUtilization = overloadUtilization;
        OverloadUtilizationErrorLimit = overloadUtilizationErrorLimit;
        TimeUntilOverload = timeUntilOverload;
        CyclesUntilOverload = cyclesUntilOverload;
        ShowCyclesAndTimeWithGreaterThen = showCyclesAndTimeWithGreaterThen;
        AccumulationPerCycle = accumulationPerCycle;
        // The flag starts false here and is turned on only by the seven-argument constructor,
        // which chains into this one and then overwrites it.
        IncludesPtOverloadResult = false;
    }

    /// <summary>
    /// Construct DimensioningResultsOverload for Axis
    /// </summary>
    /// <param name="overloadUtilization"></param>
    /// <param name="overloadUtilizationErrorLimit"></param>
    /// <param name="timeUntilOverload"></param>
    /// <param name="cyclesUntilOverload"></param>
    /// <param name="showCyclesAndTimeWithGreaterThen"></param>
    /// <param name="accumulationPerCycle"></param>
    /// <param name="includesPtOverloadResult">Shall only be set by callers with PT access by CopyWithPtResult!</param>
    public DimensioningResultsOverload(double overloadUtilization,
                                       double overloadUtilizationErrorLimit,
                                       double? timeUntilOverload,
                                       int? cyclesUntilOverload,
                                       bool showCyclesAndTimeWithGreaterThen,
                                       double? accumulationPerCycle,
                                       bool includesPtOverloadResult)
        : this(overloadUtilization, overloadUtilizationErrorLimit, timeUntilOverload, cyclesUntilOverload,
               showCyclesAndTimeWithGreaterThen, accumulationPerCycle)
    {
        // This runs after the chained constructor has set the flag to false, so the argument given
        // here is the value that stays.
        IncludesPtOverloadResult = includesPtOverloadResult;
    }

    /// <summary>
    /// The parameterless form gives zero utilization against a limit of 100, with every optional
    /// value unset.
    /// </summary>
    public DimensioningResultsOverload() :
        this(0.0, 100.0, null, null, false, null)
    {
    }

    /// <summary>
    /// Fields start at their type defaults before the loop, so any entry that is not present stays
    /// 0, null or false. In particular, a missing OverloadUtilizationErrorLimit leaves 0, not the
    /// 100 of the parameterless constructor.
    /// </summary>
    protected DimensioningResultsOverload(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        // Iterating the stored entries instead of requesting each name avoids GetValue's exception
        // for names that GetObjectData left out, such as an unset TimeUntilOverload. Unknown names
        // are simply ignored.
        SerializationInfoEnumerator enumerator = info.GetEnumerator();
        while (enumerator.MoveNext())
        {
            SerializationEntry current = enumerator.Current;
            switch (current.Name)
            {
                case nameof(OverloadUtilization):
                    // The fallback after ?? applies only when an entry is present but holds null;
                    // an absent entry is covered by the defaults described above.
                    OverloadUtilization = (double)(info.GetValue(nameof(OverloadUtilization), typeof(double)) ?? 0.0);
                    break;
                case nameof(OverloadUtilizationErrorLimit):
                    OverloadUtilizationErrorLimit =
                        (double)(info.GetValue(nameof(OverloadUtilizationErrorLimit), typeof(double)) ?? 100.0);
                    break;
                case nameof(TimeUntilOverload):
                    // The value is read as a plain double and unboxed to double?, which gives back
                    // as a nullable what GetObjectData wrote for a set value.
                    TimeUntilOverload = (double?)info.GetValue(nameof(TimeUntilOverload), typeof(double));
                    break;
                case nameof(CyclesUntilOverload):
                    CyclesUntilOverload = (int?)info.GetValue(nameof(CyclesUntilOverload), typeof(int));
                    break;
                case nameof(ShowCyclesAndTimeWithGreaterThen):
                    ShowCyclesAndTimeWithGreaterThen = (bool)(info.GetValue(nameof(ShowCyclesAndTimeWithGreaterThen), typeof(bool)) ?? false);
                    break;
                case nameof(AccumulationPerCycle):
                    AccumulationPerCycle = (double?)info.GetValue(nameof(AccumulationPerCycle), typeof(double));
                    break;
                case nameof(IncludesPtOverloadResult):
                    IncludesPtOverloadResult = (bool)(info.GetValue(nameof(IncludesPtOverloadResult), typeof(bool)) ?? false);
                    break;
            }
        }
    }

    #endregion Constructor

    #region Methods

    /// <summary>
    /// Custom serialization implementation to avoid duplication of double to
    /// nullable double in automatic implementation.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        // Both utilization values and the two booleans are always written; the three nullable
        // values are written only when set.
        info.AddValue("OverloadUtilization", OverloadUtilization, typeof(double));
        info.AddValue("OverloadUtilizationErrorLimit", OverloadUtilizationErrorLimit, typeof(double));

        // Omitting the entry rather than writing null keeps the stored type a plain double or int,
        // which is the type the reader asks GetValue for.
        if (TimeUntilOverload.HasValue)
        {
            info.AddValue("TimeUntilOverload", TimeUntilOverload, typeof(double));
        }

        if (CyclesUntilOverload.HasValue)
        {
            info.AddValue("CyclesUntilOverload", CyclesUntilOverload, typeof(int));
        }

        if (AccumulationPerCycle.HasValue)
        {
            info.AddValue("AccumulationPerCycle", AccumulationPerCycle, typeof(double));
        }

        info.AddValue("ShowCyclesAndTimeWithGreaterThen", ShowCyclesAndTimeWithGreaterThen, typeof(bool));
        info.AddValue("IncludesPtOverloadResult", IncludesPtOverloadResult, typeof(bool));
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not DimensioningResultsOverload other)
        {
            return false;
        }

        // Utilization, limit, time and accumulation go through Compare.Double.IsEqual, which also
        // accepts the nullable values. The cycle count and PT flag use object.Equals on boxed
        // values, where two nulls match, and the display flag uses ==.
        return Compare.Double.IsEqual(OverloadUtilization, other.OverloadUtilization) &&
               Compare.Double.IsEqual(OverloadUtilizationErrorLimit, other.OverloadUtilizationErrorLimit) &&
               Compare.Double.IsEqual(TimeUntilOverload, other.TimeUntilOverload) &&
               Equals(CyclesUntilOverload, other.CyclesUntilOverload) &&
               Compare.Double.IsEqual(AccumulationPerCycle, other.AccumulationPerCycle) &&
               ShowCyclesAndTimeWithGreaterThen == other.ShowCyclesAndTimeWithGreaterThen &&
               Equals(IncludesPtOverloadResult, other.IncludesPtOverloadResult);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(OverloadUtilization, OverloadUtilizationErrorLimit, TimeUntilOverload,
                                CyclesUntilOverload, ShowCyclesAndTimeWithGreaterThen, AccumulationPerCycle,
                                IncludesPtOverloadResult);
    }

    public virtual DimensioningResultsOverload Clone()
    {
        // Every property is get-only and a value type, so passing all seven through the full
        // constructor gives an independent copy with the PT flag preserved.
        return new DimensioningResultsOverload(OverloadUtilization, OverloadUtilizationErrorLimit, TimeUntilOverload,
                                               CyclesUntilOverload, ShowCyclesAndTimeWithGreaterThen,
                                               AccumulationPerCycle, IncludesPtOverloadResult);
    }

    public DimensioningResultsOverload CopyWithPtOverloadResult(bool includesPtOverloadResult)
    {
        // This is the same copy as Clone except for the PT flag, which is taken from the argument;
        // the constructor's doc reserves setting it to callers with PT access.
        return new DimensioningResultsOverload(OverloadUtilization, OverloadUtilizationErrorLimit, TimeUntilOverload,
                                               CyclesUntilOverload, ShowCyclesAndTimeWithGreaterThen,
                                               AccumulationPerCycle, includesPtOverloadResult);
    }

    #endregion Methods
}
