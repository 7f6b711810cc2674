/*
 * Holds a gearbox's transmission ratio, inertia, efficiency, output torque ratings, input speed
 * limits and number of stages, all set once in the constructor. Equals compares every SZDouble
 * value, and the plain Ratio, through the significance library's Double.IsEqual, and compares only
 * Stages exactly. GetHashCode sums the values' hashes.
 */
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.ProductData
{
    public class GearBoxMechanicalData : EqualityComparerBase<GearBoxMechanicalData>
    {
        /// <summary>
        /// The ratio appears both as a numerator and denominator pair and as the plain double
        /// Ratio.
        /// </summary>
        public SZDouble RatioNumerator { get; }
        public SZDouble RatioDenominator { get; }
        public double Ratio { get; }
        public SZDouble Inertia { get; }
        public SZDouble Eta { get; }
        public SZDouble OutputTorqueEmergencyStop { get; }
        public SZDouble OutputTorqueContinuous { get; }
        public SZDouble OutputTorqueMax { get; }
        public SZDouble InputSpeedMax { get; }
        public SZDouble? ReferenceOutputSpeed { get; }
        public SZDouble? InputSpeedMaxThermal { get; }
        public SZDouble? InputSpeedMaxThermalTimeConstant { get; }
        public int Stages { get; }

        /// <summary>
        /// Ratio is stored as passed; it is not derived here from RatioNumerator and
        /// RatioDenominator.
        /// </summary>
        public GearBoxMechanicalData(SZDouble ratioNumerator, SZDouble ratioDenominator, double ratio, SZDouble inertia, SZDouble eta, SZDouble outputTorqueEmergencyStop, SZDouble outputTorqueContinuous, SZDouble outputTorqueMax,
            SZDouble inputSpeedMax, SZDouble? referenceOutputSpeed, SZDouble? inputSpeedMaxThermal, SZDouble? inputSpeedMaxThermalTimeConstant, int stages)
        {
            this.RatioNumerator = ratioNumerator;
            this.RatioDenominator = ratioDenominator;
            this.Ratio = ratio;
            this.Inertia = inertia;
            this.Eta = eta;
            this.OutputTorqueEmergencyStop = outputTorqueEmergencyStop;
            this.OutputTorqueContinuous = outputTorqueContinuous;
            this.OutputTorqueMax = outputTorqueMax;
            this.InputSpeedMax = inputSpeedMax;
            this.ReferenceOutputSpeed = referenceOutputSpeed;
            this.InputSpeedMaxThermal = inputSpeedMaxThermal;
            this.InputSpeedMaxThermalTimeConstant = inputSpeedMaxThermalTimeConstant;
            this.Stages = stages;
        }

        public override bool Equals(object? obj)
        {
            // The checks run in declaration order and stop at the first difference.
            if (this == obj) return true;
            if (!(obj is GearBoxMechanicalData other)) return false;
            if (!Double.IsEqual(this.RatioNumerator, other.RatioNumerator)) return false;
            if (!Double.IsEqual(this.RatioDenominator, other.RatioDenominator)) return false;
            // Ratio is wrapped in new SZDouble values so it can pass through the same tolerant
            // comparison as the other values.
            if (!Double.IsEqual(new SZDouble(this.Ratio), new SZDouble(other.Ratio))) return false;
            if (!Double.IsEqual(this.Inertia, other.Inertia)) return false;
            if (!Double.IsEqual(this.Eta, other.Eta)) return false;
            if (!Double.IsEqual(this.OutputTorqueEmergencyStop, other.OutputTorqueEmergencyStop)) return false;
            if (!Double.IsEqual(this.OutputTorqueContinuous, other.OutputTorqueContinuous)) return false;
            if (!Double.IsEqual(this.OutputTorqueMax, other.OutputTorqueMax)) return false;
            if (!Double.IsEqual(this.InputSpeedMax, other.InputSpeedMax)) return false;
            // The three optional speed values may be null and are handed to Double.IsEqual as they
            // stand.
            if (!Double.IsEqual(this.ReferenceOutputSpeed, other.ReferenceOutputSpeed)) return false;
            if (!Double.IsEqual(this.InputSpeedMaxThermal, other.InputSpeedMaxThermal)) return false;
            if (!Double.IsEqual(this.InputSpeedMaxThermalTimeConstant, other.InputSpeedMaxThermalTimeConstant)) return false;
            // The stage count is an integer and must match exactly.
            if (this.Stages != other.Stages) return false;
            return true;
        }

        public override int GetHashCode()
        {
            // Optional values contribute 0 when null via ?.; all contributions are summed, so
            // field order does not matter. Ratio is a plain double compared with a tolerance, so it
            // is left out.
            return this.RatioNumerator.GetHashCode() + this.RatioDenominator.GetHashCode() +
                   this.Inertia.GetHashCode() + this.Eta.GetHashCode() + this.OutputTorqueEmergencyStop.GetHashCode() +
                   this.OutputTorqueContinuous.GetHashCode() + this.OutputTorqueMax.GetHashCode() +
                   this.InputSpeedMax.GetHashCode() + (this.ReferenceOutputSpeed?.GetHashCode() ?? 0) +
                   (this.InputSpeedMaxThermal?.GetHashCode() ?? 0) + (this.InputSpeedMaxThermalTimeConstant?.GetHashCode() ?? 0) +
                   this.Stages.GetHashCode();
        }
    }
}
