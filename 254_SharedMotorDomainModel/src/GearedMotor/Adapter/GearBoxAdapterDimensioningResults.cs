/*
 * Holds the thermal and peak load points of a gearbox adapter dimensioning together with an index
 * for the peak torque point, and gives them value equality over all three.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Motor.DomainModel.GearedMotor.Adapter
{
    public class GearBoxAdapterDimensioningResults: EqualityComparerBase<GearBoxAdapterDimensioningResults>
    {
        public GearBoxAdapterDimensioningResults(
            CurvePoint2D thermalLoadPoint,
            CurvePoint2D peakLoadPoint,
            int index4PeakTorquePoint)
        {
            ThermalLoadPoint = thermalLoadPoint;
            PeakLoadPoint = peakLoadPoint;
            Index4PeakTorquePoint = index4PeakTorquePoint;
        }

        public CurvePoint2D ThermalLoadPoint { get; }
        public CurvePoint2D PeakLoadPoint { get; }
        public int Index4PeakTorquePoint { get; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            // Both points are compared through the default comparer for CurvePoint<CurvePoint2D>,
            // which accepts null on either side. The index must match exactly.
            if (obj is not GearBoxAdapterDimensioningResults that) return false;
            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(ThermalLoadPoint, that.ThermalLoadPoint)) return false;
            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(PeakLoadPoint, that.PeakLoadPoint)) return false;
            if (Index4PeakTorquePoint != that.Index4PeakTorquePoint) return false;
            return true;
        }

        /// <summary>
        /// Hashes the same three values that Equals compares, so equal instances get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(ThermalLoadPoint);
            hash.Add(PeakLoadPoint);
            hash.Add(Index4PeakTorquePoint);
            return hash.ToHashCode();
        }
    }
}
