/*
 * Collects the adjusted operating data of a linear motor: an adjusted curve set, adjusted
 * velocities and maximum force, derated forces and an air gap. Everything is assigned once in the
 * constructor and read through get-only properties, and unlike the curve classes this one has no
 * Clone. Equals compares the nested LinearMotorCurvesAdjusted through its default equality
 * comparer and each number through the Compare.Double helpers, stopping at the first difference.
 * GetHashCode combines the same nine members.
 */
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel.LinearMotor;

public class LinearMotorDataAdjusted : EqualityComparerBase<LinearMotorDataAdjusted>
{
    /// <summary>
    /// Parameters follow a different order from the property list below; maxForceAdjusted and
    /// actualAirGap are plain doubles here, so the nullable properties they fill always hold a
    /// value when built by this constructor.
    /// </summary>
    public LinearMotorDataAdjusted(LinearMotorCurvesAdjusted motorCurvesAdjusted,
        double velocityAtRatedForceAdjusted, double velocityAtMaxForceAdjusted, double ratedForceDerated,
        double thermalStaticForceDerated, double maxForceAdjusted, double maxVelocityAdjusted,
        double attractionForceDerated, double actualAirGap)
    {
        MotorCurvesAdjusted = motorCurvesAdjusted;
        VelocityAtRatedForceAdjusted = velocityAtRatedForceAdjusted;
        VelocityAtMaxForceAdjusted = velocityAtMaxForceAdjusted;
        RatedForceDerated = ratedForceDerated;
        ThermalStaticForceDerated = thermalStaticForceDerated;
        MaxForceAdjusted = maxForceAdjusted;
        MaxVelocityAdjusted = maxVelocityAdjusted;
        AttractionForceDerated = attractionForceDerated;
        ActualAirGap = actualAirGap;
    }

    public LinearMotorCurvesAdjusted MotorCurvesAdjusted { get; }

    public double MaxVelocityAdjusted { get; }

    public double VelocityAtRatedForceAdjusted { get; }

    public double VelocityAtMaxForceAdjusted { get; }

    public double RatedForceDerated { get; }

    public double ThermalStaticForceDerated { get; }

    public double? MaxForceAdjusted { get; }

    public double AttractionForceDerated { get; }

    public double? ActualAirGap { get; }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        
        if (obj is not LinearMotorDataAdjusted other)
        {
            return false;
        }

        // Under the default comparer, a null curve set on both sides counts as equal and a null on
        // one side only counts as a mismatch.
        if (!EqualityComparer<LinearMotorCurvesAdjusted>.Default.Equals(this.MotorCurvesAdjusted, other.MotorCurvesAdjusted))
        {
            return false;
        }
        
        // The numeric checks run in the same order as the constructor parameters, and each one
        // goes through the fully qualified Compare.Double helper rather than ==.
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.VelocityAtRatedForceAdjusted, other.VelocityAtRatedForceAdjusted))
        {
            return false;
        }
        
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.VelocityAtMaxForceAdjusted, other.VelocityAtMaxForceAdjusted))
        {
            return false;
        }
        
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.RatedForceDerated, other.RatedForceDerated))
        {
            return false;
        }
        
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.ThermalStaticForceDerated, other.ThermalStaticForceDerated))
        {
            return false;
        }
        
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.MaxForceAdjusted, other.MaxForceAdjusted))
        {
            return false;
        }
        
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.MaxVelocityAdjusted, other.MaxVelocityAdjusted))
        {
            return false;
        }
        
        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(this.AttractionForceDerated, other.AttractionForceDerated))
        {
            return false;
        }
        
        // ActualAirGap is compared with IsNullableEqual.
        if (!Siemens.Sizer.Significance.Compare.Double.IsNullableEqual(this.ActualAirGap, other.ActualAirGap))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Adds all nine members in the order Equals checks them; the nested curve set contributes
    /// through its own GetHashCode, and a null nullable value adds a fixed hash.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(MotorCurvesAdjusted);
        hashCode.Add(VelocityAtRatedForceAdjusted);
        hashCode.Add(VelocityAtMaxForceAdjusted);
        hashCode.Add(RatedForceDerated);
        hashCode.Add(ThermalStaticForceDerated);
        hashCode.Add(MaxForceAdjusted);
        hashCode.Add(MaxVelocityAdjusted);
        hashCode.Add(AttractionForceDerated);
        hashCode.Add(ActualAirGap);
        return hashCode.ToHashCode();
    }
}
