/*
 * Holds the outcome of a cable current check: the motor and converter currents, the RMS load
 * current, the cable's continuous current limit before and after derating, and a validation
 * result. All values are set once in the constructor and exposed read-only, so Clone only needs to
 * pass them back into a new instance. Equals compares the five numeric values through the
 * significance library's Double.IsEqual and the result with !=, and GetHashCode combines the same
 * six values.
 */
using Shared.Common.DomainModel;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Cable.DomainServices.Interfaces;

public class CurrentCheckResult: EqualityComparerBase<CurrentCheckResult>, ICloneable<CurrentCheckResult>
{
    public SZDouble? MotorCurrent { get; }
    public SZDouble? ConverterCurrent { get; }
    public double? RMSLoadCurrent { get; }
    public SZDouble? MaxContinuousCableCurrent { get; }
    public double? MaxContinuousCableCurrentDerated { get; }
    public ValidationResult Result { get; }
    /// <summary>
    /// No checks are made; null values and any ValidationResult are stored exactly as passed.
    /// maxCableCurrent fills MaxContinuousCableCurrent.
    /// </summary>
    public CurrentCheckResult(SZDouble? motorCurrent, SZDouble? converterCurrent, double? rmsLoadCurrent, SZDouble? maxCableCurrent, double? maxContinuousCableCurrentDerated, ValidationResult result)
    {
        MotorCurrent = motorCurrent;
        ConverterCurrent = converterCurrent;
        RMSLoadCurrent = rmsLoadCurrent;
        MaxContinuousCableCurrent=maxCableCurrent;
        MaxContinuousCableCurrentDerated = maxContinuousCableCurrentDerated;
        Result=result;
    }
    public CurrentCheckResult Clone()
    {
        return new CurrentCheckResult(MotorCurrent, ConverterCurrent, RMSLoadCurrent,MaxContinuousCableCurrent,MaxContinuousCableCurrentDerated, Result);
    }
    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Exact runtime type match is required, so an instance of a derived type never equals a
        // base instance even with identical values.
        if (obj.GetType() != GetType()) return false;
        var other = (CurrentCheckResult)obj;

        // Nullable SZDouble and double? values both go through Double.IsEqual, so how null and
        // near-equal numbers compare is decided by that library.
        if(!Double.IsEqual(MotorCurrent, other.MotorCurrent)) return false;
        if (!Double.IsEqual(ConverterCurrent, other.ConverterCurrent)) return false;
        if (!Double.IsEqual(RMSLoadCurrent, other.RMSLoadCurrent)) return false;
        if (!Double.IsEqual(MaxContinuousCableCurrent, other.MaxContinuousCableCurrent)) return false;
        if (!Double.IsEqual(MaxContinuousCableCurrentDerated, other.MaxContinuousCableCurrentDerated)) return false;
        if (Result != other.Result) return false;

        return true;
    }
    public override int GetHashCode() 
    {
        return HashCode.Combine(MotorCurrent, ConverterCurrent, RMSLoadCurrent, MaxContinuousCableCurrent, MaxContinuousCableCurrentDerated, Result);
    }
}
