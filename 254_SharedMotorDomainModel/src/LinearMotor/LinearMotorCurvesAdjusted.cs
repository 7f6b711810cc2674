/*
 * Holds the adjusted continuous, maximum and maximum-with-Stf curve accessors of a linear motor
 * together with three numbers: a horizontal correction factor for the continuous curve and derated
 * maximum and rated forces. Values are set once through the constructor and exposed read-only.
 * Equals checks the accessors with their default equality and the three doubles through
 * Compare.Double.IsEqual, returning false at the first difference. GetHashCode combines the same
 * six values, and Clone returns a new instance over the same references and values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.LinearMotor;

public class LinearMotorCurvesAdjusted : EqualityComparerBase<LinearMotorCurvesAdjusted>, ICloneable<LinearMotorCurvesAdjusted>
{
    /// <summary>
    /// Takes the three accessors and three doubles as they are, with no range or null checks.
    /// </summary>
    public LinearMotorCurvesAdjusted(ICurve2DAccessor continuousCurveAccessor, ICurve2DAccessor maxCurveAccessor,
        ICurve2DAccessor maxCurveWithStfAccessor, double correctionFactorHorizontal4ContinuousCurve,
        double maxForceFromContinuousCharacteristicCurveDerated, double ratedForceFromContinuousCharacteristicCurveDerated) 
    {
        ContinuousCurveAccessor = continuousCurveAccessor;
        MaxCurveAccessor = maxCurveAccessor;
        MaxCurveWithStfAccessor = maxCurveWithStfAccessor;
        CorrectionFactorHorizontal4ContinuousCurve = correctionFactorHorizontal4ContinuousCurve;
        MaxForceFromContinuousCharacteristicCurveDerated = maxForceFromContinuousCharacteristicCurveDerated;
        RatedForceFromContinuousCharacteristicCurveDerated = ratedForceFromContinuousCharacteristicCurveDerated;
    }

    public ICurve2DAccessor ContinuousCurveAccessor { get; }

    public ICurve2DAccessor MaxCurveAccessor { get; }

    public ICurve2DAccessor MaxCurveWithStfAccessor { get; }

    public double CorrectionFactorHorizontal4ContinuousCurve { get; }

    public double MaxForceFromContinuousCharacteristicCurveDerated { get; }

    public double RatedForceFromContinuousCharacteristicCurveDerated { get; }

    /// <summary>
    /// Shallow: original and copy share the same accessor objects, while the doubles are value
    /// types and are copied.
    /// </summary>
    public LinearMotorCurvesAdjusted Clone()
    {
        return new(ContinuousCurveAccessor, MaxCurveAccessor, MaxCurveWithStfAccessor, CorrectionFactorHorizontal4ContinuousCurve, MaxForceFromContinuousCharacteristicCurveDerated, RatedForceFromContinuousCharacteristicCurveDerated);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not LinearMotorCurvesAdjusted other)
        {
            return false;
        }

        // EqualityComparer.Default uses the accessor type's own equality if it defines one and
        // reference equality otherwise; two null accessors count as equal, one null accessor as a
        // mismatch.
        if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(ContinuousCurveAccessor, other.ContinuousCurveAccessor))
        {
            return false;
        }

        if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxCurveAccessor, other.MaxCurveAccessor))
        {
            return false;
        }

        if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxCurveWithStfAccessor, other.MaxCurveWithStfAccessor))
        {
            return false;
        }
        
        // The doubles go through Compare.Double.IsEqual instead of ==, so whether two factors or
        // forces match follows that helper's rules.
        if (!Compare.Double.IsEqual(CorrectionFactorHorizontal4ContinuousCurve, other.CorrectionFactorHorizontal4ContinuousCurve))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(MaxForceFromContinuousCharacteristicCurveDerated, other.MaxForceFromContinuousCharacteristicCurveDerated))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(RatedForceFromContinuousCharacteristicCurveDerated, other.RatedForceFromContinuousCharacteristicCurveDerated))
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Adds all six members in the same order in which Equals checks them.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(ContinuousCurveAccessor);
        hashCode.Add(MaxCurveAccessor);
        hashCode.Add(MaxCurveWithStfAccessor);
        hashCode.Add(CorrectionFactorHorizontal4ContinuousCurve);
        hashCode.Add(MaxForceFromContinuousCharacteristicCurveDerated);
        hashCode.Add(RatedForceFromContinuousCharacteristicCurveDerated);
        return hashCode.ToHashCode();
    }
}
