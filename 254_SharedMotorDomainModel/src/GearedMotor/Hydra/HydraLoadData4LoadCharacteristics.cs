/*
 * Holds a load characteristic as paired speed and torque arrays plus an ambient temperature, with
 * equality and hashing built from the arrays' contents and the temperature. The arrays are stored
 * by reference, not copied, so later changes to their elements change what Equals and GetHashCode
 * see.
 */
using System;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.GearedMotor.Hydra
{
    public class HydraLoadData4LoadCharacteristics : EqualityComparerBase<HydraLoadData4LoadCharacteristics>
    {
        public double[] Speeds { get; }

        public double[] Torques { get; }

        public double AmbientTemperature { get; }

        public HydraLoadData4LoadCharacteristics(
            double[] speeds,
            double[] torques,
            double ambientTemperature)
        {
            // The null-conditional lengths let both arrays be null together (null equals null) but
            // throw when only one is null or the lengths differ, e.g. speeds of length 3 with
            // torques of length 2.
            if (speeds?.Length != torques?.Length)
            {
                throw new System.ArgumentException("speed and torque arrays must have the same size");
            }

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

            var cmp = obj as HydraLoadData4LoadCharacteristics;

            if (cmp == null)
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

            // Each array contributes one combined hash of its contents, matching the content-based
            // comparison in Equals, and the order of the three Add calls follows the order Equals
            // checks them in.
            hash.Add(Speeds.GetEnumerableHashCode());
            hash.Add(Torques.GetEnumerableHashCode());
            hash.Add(AmbientTemperature);

            return hash.ToHashCode();
        }
    }
}
