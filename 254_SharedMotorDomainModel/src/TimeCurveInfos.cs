/*
 * Holds a motor order number together with five time-based curves: load torque and load power,
 * each with and without motor inertia, plus motor speed. Each property is get-only and is set once
 * by the constructor, so an instance does not change after it is built. Equality and hashing cover
 * the order number and all five curves. CurvesAreEqual compares the curves alone, so callers can
 * match curve sets across different motors. Clone returns a new instance that shares the same
 * curve objects rather than copies of them.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainModel
{
    public class TimeCurveInfos : EqualityComparerBase<TimeCurveInfos>, ICloneable<TimeCurveInfos>
    {
        public TimeCurveInfos(string motorOrderNumber, ICurve2DAccessor loadTorqueWithMotorInertiaCurve,
            ICurve2DAccessor loadTorqueWithoutMotorInertiaCurve,
            ICurve2DAccessor loadPowerWithMotorInertiaCurve, ICurve2DAccessor loadPowerWithoutMotorInertiaCurve,
            ICurve2DAccessor motorSpeedCurve)
        {
            MotorOrderNumber = motorOrderNumber;
            LoadTorqueWithMotorInertiaCurve = loadTorqueWithMotorInertiaCurve;
            LoadTorqueWithoutMotorInertiaCurve = loadTorqueWithoutMotorInertiaCurve;
            LoadPowerWithMotorInertiaCurve = loadPowerWithMotorInertiaCurve;
            LoadPowerWithoutMotorInertiaCurve = loadPowerWithoutMotorInertiaCurve;
            MotorSpeedCurve = motorSpeedCurve;
        }

        public string MotorOrderNumber { get; }
        public ICurve2DAccessor LoadTorqueWithMotorInertiaCurve { get; }
        public ICurve2DAccessor LoadTorqueWithoutMotorInertiaCurve { get; }
        public ICurve2DAccessor LoadPowerWithMotorInertiaCurve { get; }
        public ICurve2DAccessor LoadPowerWithoutMotorInertiaCurve { get; }
        public ICurve2DAccessor MotorSpeedCurve { get; }

        public TimeCurveInfos Clone()
        {
            // The existing curve references are passed on, so the clone and the original refer to
            // the same five curve objects.
            return new TimeCurveInfos(MotorOrderNumber, LoadTorqueWithMotorInertiaCurve, LoadTorqueWithoutMotorInertiaCurve,
                LoadPowerWithMotorInertiaCurve, LoadPowerWithoutMotorInertiaCurve, MotorSpeedCurve);
        }

        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type must match, so an instance of a derived class never equals a
            // plain TimeCurveInfos, even with identical data.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            if (obj is not TimeCurveInfos timeCurveInfos)
            {
                return false;
            }

            // String inequality here is ordinal and case-sensitive, so order numbers that differ
            // only in letter case make the objects unequal.
            if (MotorOrderNumber != timeCurveInfos.MotorOrderNumber)
            {
                return false;
            }

            if (!CurvesAreEqual(timeCurveInfos))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each curve pair goes through the default equality comparer, which treats two nulls as
        /// equal and otherwise defers to the curve's own Equals. When other is null, each of its
        /// curves reads as null, so the result is true only if all five curves here are null as
        /// well.
        /// </summary>
        public bool CurvesAreEqual(TimeCurveInfos? other)
        {
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(LoadTorqueWithMotorInertiaCurve, other?.LoadTorqueWithMotorInertiaCurve))
                return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(LoadTorqueWithoutMotorInertiaCurve, other?.LoadTorqueWithoutMotorInertiaCurve))
                return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(LoadPowerWithMotorInertiaCurve, other?.LoadPowerWithMotorInertiaCurve))
                return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(LoadPowerWithoutMotorInertiaCurve, other?.LoadPowerWithoutMotorInertiaCurve))
                return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MotorSpeedCurve, other?.MotorSpeedCurve))
                return false;
            return true;
        }

        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            // Hashes the same six members that Equals compares, in a fixed order.
            hash.Add(MotorOrderNumber);
            hash.Add(LoadTorqueWithMotorInertiaCurve);
            hash.Add(LoadTorqueWithoutMotorInertiaCurve);
            hash.Add(LoadPowerWithMotorInertiaCurve);
            hash.Add(LoadPowerWithoutMotorInertiaCurve);
            hash.Add(MotorSpeedCurve);
            return hash.ToHashCode();
        }
    }
}
