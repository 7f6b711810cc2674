/*
 * Holds a segmented load cycle as three parallel arrays, where the same index gives one segment's
 * duration, speed and torque, plus a single ambient temperature for the whole cycle. The arrays
 * are kept by reference, not copied, and Equals and GetHashCode are built from their contents and
 * the temperature in the same order.
 */
using System;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.GearedMotor.Hydra
{
    public class HydraLoadData4LoadCycleWithSegments : EqualityComparerBase<HydraLoadData4LoadCycleWithSegments>
    {
        public double[] Durations { get; }

        public double[] Speeds { get; }

        public double[] Torques { get; }

        public double AmbientTemperature { get; }

        public HydraLoadData4LoadCycleWithSegments(
            double[] durations,
            double[] speeds,
            double[] torques,
            double ambientTemperature)
        {
            // Both tests use null-conditional lengths, so all three arrays null passes, but a mix
            // fails: durations null with empty speeds and torques gives null != 0 and throws, and
            // lengths 4, 4, 3 pass the first test but fail the second.
            if (durations?.Length != speeds?.Length || speeds?.Length != torques?.Length)
                throw new System.ArgumentException("duration, speed and torque arrays must have the same size");

            Durations = durations;
            Speeds = speeds;
            Torques = torques;
            AmbientTemperature = ambientTemperature;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var cmp = obj as HydraLoadData4LoadCycleWithSegments;

            if (cmp == null)
            {
                return false;
            }

            if (!Durations.SequenceEqualSafe(cmp.Durations))
            {
                return false;
            }

            if (!Speeds.SequenceEqualSafe(cmp.Speeds))
            {
                return false;
            }

            if (!Torques.SequenceEqualSafe(cmp.Torques))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(AmbientTemperature, cmp.AmbientTemperature))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();

            // Durations join the hash first, then speeds and torques, mirroring the order Equals
            // checks them in.
            hash.Add(Durations.GetEnumerableHashCode());
            hash.Add(Speeds.GetEnumerableHashCode());
            hash.Add(Torques.GetEnumerableHashCode());
            hash.Add(AmbientTemperature);

            return hash.ToHashCode();
        }
    }
}
