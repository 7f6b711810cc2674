/*
 * Holds a gearbox adapter's inertia, efficiency, optional maximum input speed, optional emergency
 * input torque and one optional plain double, all set once in the constructor. Equals compares
 * every value through the significance library's Double.IsEqual rather than with exact equality,
 * which is why GetHashCode cannot draw on the values at all.
 */
using Shared.Common.DomainModel.Commons;
using System.Diagnostics.CodeAnalysis;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.ProductData
{
    public class GearBoxAdapterMechanicalData : EqualityComparerBase<GearBoxAdapterMechanicalData>
    {
        public SZDouble Inertia { get; }
        public SZDouble Eta { get; }
        /// <summary>
        /// MaxInputSpeed, MaxEmergencyInputTorque and TorqueM1GbDependent may be null; Equals hands
        /// them to Double.IsEqual as they stand, so how a null pair compares is up to that library.
        /// </summary>
        public SZDouble? MaxInputSpeed { get; }
        public SZDouble? MaxEmergencyInputTorque { get; }
        public double? TorqueM1GbDependent { get; }

        public GearBoxAdapterMechanicalData(SZDouble inertia, SZDouble eta, SZDouble? maxInputSpeed, SZDouble? maxEmergencyInputTorque, double? torqueM1GbDependent)
        {
            this.Inertia = inertia;
            this.Eta = eta;
            this.MaxInputSpeed = maxInputSpeed;
            this.MaxEmergencyInputTorque = maxEmergencyInputTorque;
            this.TorqueM1GbDependent = torqueM1GbDependent;
        }

        public override bool Equals(object? obj)
        {
            if (this == obj) return true;
            if (!(obj is GearBoxAdapterMechanicalData other)) return false;

            if (!Double.IsEqual(this.Inertia, other.Inertia)) return false;
            if (!Double.IsEqual(this.Eta, other.Eta)) return false;
            if (!Double.IsEqual(this.MaxInputSpeed, other.MaxInputSpeed)) return false;
            if (!Double.IsEqual(this.MaxEmergencyInputTorque, other.MaxEmergencyInputTorque)) return false;
            // TorqueM1GbDependent is passed as a nullable double, not an SZDouble like the other
            // values.
            if (!Double.IsEqual(this.TorqueM1GbDependent, other.TorqueM1GbDependent)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            // Equals compares the fields with a tolerance, so no field value can feed the hash;
            // all instances share one hash code so that equal instances always hash alike.
            return 0;
        }
    }
}
