/*
 * Holds combined gearbox-and-adapter values: output and input torque limits, input speed limits,
 * inertia and eta, plus a thermal and a peak load point. All of them are set once in the
 * constructor. Equality compares each numeric value through Compare.Double.IsEqual and the two
 * load points through a default equality comparer, stopping at the first difference. GetHashCode
 * mixes the hashes of all ten values.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.GearedMotor.Adapter;

public class GearBoxAndAdapterCombinedDetailsResults : EqualityComparerBase<GearBoxAndAdapterCombinedDetailsResults>
{
    public SZDouble CombinedMaxOutputTorque { get; }
    public double? CombinedMaxOutputLoadTorque { get; }
    public double? CombinedRatedOutputTorque { get; }
    public SZDouble CombinedMaxInputSpeed { get; }
    public double? CombinedMaxInputLoadSpeed { get; }
    public double? CombinedMaxInputLoadTorque { get; }
    public CurvePoint2D ThermalLoadPoint { get; }
    public CurvePoint2D PeakLoadPoint { get; }
    public SZDouble CombinedInertia { get; }
    public SZDouble CombinedEta { get; }


    /// <summary>
    /// Stores the arguments unchanged and checks none of them, so the nullable load values may be
    /// null. The parameter order differs from the property order: inertia comes before eta, and the
    /// two load points come last.
    /// </summary>
    public GearBoxAndAdapterCombinedDetailsResults(SZDouble combinedMaxOutputTorque, double? combinedMaxOutputLoadTorque,
        double? combinedRatedOutputTorque, SZDouble combinedMaxInputSpeed, double? combinedMaxInputLoadSpeed,
        double? combinedMaxInputLoadTorque, SZDouble combinedInertia, SZDouble combinedEta,
        CurvePoint2D thermalLoadPoint, CurvePoint2D peakLoadPoint)
    {
        CombinedMaxOutputTorque = combinedMaxOutputTorque;
        CombinedMaxOutputLoadTorque = combinedMaxOutputLoadTorque;
        CombinedRatedOutputTorque = combinedRatedOutputTorque;
        CombinedMaxInputSpeed = combinedMaxInputSpeed;
        CombinedMaxInputLoadSpeed = combinedMaxInputLoadSpeed;
        CombinedMaxInputLoadTorque = combinedMaxInputLoadTorque;
        CombinedEta = combinedEta;
        CombinedInertia = combinedInertia;
        ThermalLoadPoint = thermalLoadPoint;
        PeakLoadPoint = peakLoadPoint;
    }

    /// <summary>
    /// Returns true only when all ten values match. Null or an object of another type returns false
    /// before any value is compared.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not GearBoxAndAdapterCombinedDetailsResults resultToCompare)
        {
            return false;
        }

        if (!Compare.Double.IsEqual(CombinedMaxOutputTorque, resultToCompare.CombinedMaxOutputTorque))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(CombinedMaxOutputLoadTorque, resultToCompare.CombinedMaxOutputLoadTorque))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(CombinedRatedOutputTorque, resultToCompare.CombinedRatedOutputTorque))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(CombinedMaxInputSpeed, resultToCompare.CombinedMaxInputSpeed))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(CombinedMaxInputLoadSpeed, resultToCompare.CombinedMaxInputLoadSpeed))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(CombinedMaxInputLoadTorque, resultToCompare.CombinedMaxInputLoadTorque))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(CombinedEta, resultToCompare.CombinedEta))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(CombinedInertia, resultToCompare.CombinedInertia))
        {
            return false;
        }

        // Compares load points through EqualityComparer<CurvePoint<CurvePoint2D>>.Default, so the
        // result follows that type's Equals rather than a numeric comparison.
        if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(ThermalLoadPoint,
                resultToCompare.ThermalLoadPoint))
        {
            return false;
        }

        if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(PeakLoadPoint, resultToCompare.PeakLoadPoint))
        {
            return false;
        }


        return true;
    }

    /// <summary>
    /// Adds the hash of each of the ten values in the same order that Equals checks them.
    /// HashCode.Combine takes at most eight arguments, so ten values need a HashCode instance.
    /// </summary>
    public override int GetHashCode()
    {
        var hc = new HashCode();
        hc.Add(CombinedMaxOutputTorque.GetHashCode());
        hc.Add(CombinedMaxOutputLoadTorque.GetHashCode());
        hc.Add(CombinedRatedOutputTorque.GetHashCode());
        hc.Add(CombinedMaxInputSpeed.GetHashCode());
        hc.Add(CombinedMaxInputLoadSpeed.GetHashCode());
        hc.Add(CombinedMaxInputLoadTorque.GetHashCode());
        hc.Add(CombinedEta.GetHashCode());
        hc.Add(CombinedInertia.GetHashCode());
        // Hashes load points through EqualityComparer<CurvePoint2D>.Default, which also returns a
        // hash when a point is null.
        hc.Add(EqualityComparer<CurvePoint2D>.Default.GetHashCode(ThermalLoadPoint));
        hc.Add(EqualityComparer<CurvePoint2D>.Default.GetHashCode(PeakLoadPoint));

        return hc.ToHashCode();
    }
}
