/*
 * Groups seven torque-limit curves as immutable references: motor and gearbox maximum, converter
 * current, regenerative converter current, infeed power, regenerative infeed power, and counter
 * torque. It provides member-wise value equality and a copy built from each curve's Clone, in the
 * same pattern as RampUpCurves. Equals and GetHashCode cover the same seven members, so equal
 * objects hash alike provided the curve types do. Null curves are accepted throughout.
 */
using Shared.Common.DomainModel.Commons.Curves;
using System;
using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons.RampUp
{
    public class RampUpLimits: EqualityComparerBase<RampUpLimits>, ICloneable<RampUpLimits>
    {
        /// <summary>
        /// The values are stored unchecked, and all seven parameters share one type; a swapped
        /// argument compiles silently, so callers and Clone must keep this order.
        /// </summary>
        public RampUpLimits(
            ICurve2DAccessor motorMaxTorque,
            ICurve2DAccessor gearboxMaxTorque,
            ICurve2DAccessor torqueFromConverterMaxCurrent,
            ICurve2DAccessor torqueFromConverterMaxRegenerativeCurrent,
            ICurve2DAccessor torqueFromInfeedPower,
            ICurve2DAccessor torqueFromRegenerativeInfeedPower,
            ICurve2DAccessor counterTorque)
        {
            MotorMaxTorque = motorMaxTorque;
            GearboxMaxTorque = gearboxMaxTorque;
            TorqueFromConverterMaxCurrent = torqueFromConverterMaxCurrent;
            TorqueFromConverterMaxRegenerativeCurrent = torqueFromConverterMaxRegenerativeCurrent;
            TorqueFromInfeedPower = torqueFromInfeedPower;
            TorqueFromRegenerativeInfeedPower = torqueFromRegenerativeInfeedPower;
            CounterTorque = counterTorque;
        }

        public ICurve2DAccessor MotorMaxTorque {get;}
        public ICurve2DAccessor GearboxMaxTorque {get;}
        public ICurve2DAccessor TorqueFromConverterMaxCurrent {get;}
        public ICurve2DAccessor TorqueFromConverterMaxRegenerativeCurrent {get;}
        public ICurve2DAccessor TorqueFromInfeedPower {get;}
        public ICurve2DAccessor TorqueFromRegenerativeInfeedPower {get;}
        public ICurve2DAccessor CounterTorque {get;}

        public RampUpLimits Clone()
        {
            // A null curve stays null in the copy, and each other curve becomes the result of its
            // own Clone. The arguments follow the constructor order exactly.
            return new RampUpLimits(MotorMaxTorque?.Clone(), GearboxMaxTorque?.Clone(), TorqueFromConverterMaxCurrent?.Clone(),
                                    TorqueFromConverterMaxRegenerativeCurrent?.Clone(), TorqueFromInfeedPower?.Clone(),
                                    TorqueFromRegenerativeInfeedPower?.Clone(),CounterTorque?.Clone());
        }
        public override bool Equals(object obj)
        {
            // Comparing an instance with itself returns true at once.
            if (ReferenceEquals(this, obj))
                return true;

            if(obj==null)
                return false;

            // Objects of any other type are unequal.
            if (!(obj is RampUpLimits item))
                return false;

            // EqualityComparer.Default makes two null curves equal and a null against a non-null
            // curve unequal. Otherwise the curve's Equals decides, and the first mismatch returns
            // false.
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MotorMaxTorque, item.MotorMaxTorque))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(GearboxMaxTorque, item.GearboxMaxTorque))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(TorqueFromConverterMaxCurrent, item.TorqueFromConverterMaxCurrent))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(TorqueFromConverterMaxRegenerativeCurrent, item.TorqueFromConverterMaxRegenerativeCurrent))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(TorqueFromInfeedPower, item.TorqueFromInfeedPower))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(TorqueFromRegenerativeInfeedPower, item.TorqueFromRegenerativeInfeedPower))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(CounterTorque, item.CounterTorque))
            {
                return false;
            }
            // Reached only when all seven curves matched.
            return true;
        }

        public override int GetHashCode()
        {
            // Seven values fit within HashCode.Combine's eight-argument limit; the members are the
            // same ones Equals compares.
            return HashCode.Combine(
                MotorMaxTorque,
                GearboxMaxTorque,
                TorqueFromConverterMaxCurrent,
                TorqueFromConverterMaxRegenerativeCurrent,
                TorqueFromInfeedPower,
                TorqueFromRegenerativeInfeedPower,
                CounterTorque);
        }
    }
}
