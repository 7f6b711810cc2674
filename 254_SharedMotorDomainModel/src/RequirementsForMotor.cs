/*
 * Holds the figures a motor is sized against: torques, speeds, powers, load inertia, the operating
 * point, the characteristic and additional-load-point maxima, tension torque and a holding-brake
 * flag. Every value arrives through the single constructor and stays read-only, while
 * MaximumTorque is recomputed on each read. Equals compares each stored value through the
 * Significance double helper, GetHashCode feeds the same values into System.HashCode, and Clone
 * rebuilds an instance from them. When a field is added, the constructor, Equals, GetHashCode and
 * Clone must all be extended together.
 */
using Shared.Common.DomainModel.Commons;
using System;
using Significance = Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Class defining the requirements which have a direct effect on motor dimensioning
    /// </summary>
    public class RequirementsForMotor : EqualityComparerBase<RequirementsForMotor>
    {
        /// <summary>
        /// Takes 19 positional values and stores them without range or sign checks, so zero or
        /// negative speeds and torques are kept as given. Most parameters are double, so swapping
        /// two of them still compiles, and Clone depends on exactly this order. EffectivePower is
        /// supplied by the caller, whereas RequirementsForLinearFeeder derives its own from force
        /// times velocity.
        /// </summary>
        public RequirementsForMotor(double effectiveTorque, double averageSpeed, double effectivePower, double? maxStaticTorque,
            double dimensioningMaxTorque, double electricalBrakeMaxTorque, double speedAtElectricalBrakeMaxTorque, double speedAtMaximumTorque, double maximumSpeed,
            double maximumInertiaOfLoad, bool mechanicalHoldingBrakeUsed,
            double operationPointTorque, double operationPointSpeed, double operationPointPower,
            double maxTorqueLoadCharacteristic, double speedAtMaxTorqueLoadCharacteristic,
            double maxTorqueAdditionalLoadPoints, double speedAtMaxTorqueAdditionalLoadPoints, double? tensionTorqueAtMotor)
        {
            // MaxStaticTorque may be null; that null is stored as is and passed on unchanged to
            // the nullable comparison in Equals and to the hash.
            EffectiveTorque = effectiveTorque;
            AverageSpeed = averageSpeed;
            EffectivePower = effectivePower;
            MaxStaticTorque = maxStaticTorque;

            // Both torque maxima are stored separately, and MaximumTorque is always the larger of
            // the two, e.g. 120 Nm without and 150 Nm with electrical braking gives 150 Nm.
            // Because it is derived, it is neither compared, hashed nor cloned on its own.
            DimensioningMaxTorque = dimensioningMaxTorque;
            ElectricalBrakeMaxTorque = electricalBrakeMaxTorque;
            SpeedAtElectricalBrakeMaxTorque = speedAtElectricalBrakeMaxTorque;
            SpeedAtMaximumTorque = speedAtMaximumTorque;
            MaximumSpeed = maximumSpeed;
            MaximumInertiaOfLoad = maximumInertiaOfLoad;
            MechanicalHoldingBrakeUsed = mechanicalHoldingBrakeUsed;

            // Torque, speed and power of the operating point are stored independently, and nothing
            // here ties OperationPointPower to the other two values.
            OperationPointTorque = operationPointTorque;
            OperationPointSpeed = operationPointSpeed;
            OperationPointPower = operationPointPower;

            // These maxima and their speeds are kept apart from DimensioningMaxTorque and
            // ElectricalBrakeMaxTorque and do not enter MaximumTorque.
            MaxTorqueLoadCharacteristic = maxTorqueLoadCharacteristic;
            SpeedAtMaxTorqueLoadCharacteristic = speedAtMaxTorqueLoadCharacteristic;
            MaxTorqueAdditionalLoadPoints = maxTorqueAdditionalLoadPoints;
            SpeedAtMaxTorqueAdditionalLoadPoints = speedAtMaxTorqueAdditionalLoadPoints;

            TensionTorqueAtMotor = tensionTorqueAtMotor;
        }

        /// <summary>
        /// Effective torque of the motor
        /// </summary>
        public double EffectiveTorque { get; }

        /// <summary>
        /// Average speed of the motor during load cycle
        /// </summary>
        public double AverageSpeed { get; }

        /// <summary>
        /// Effective motor power
        /// </summary>
        public double EffectivePower { get; }

        /// <summary>
        /// Maximum torque with respect to all characteristics and standstills [Nm]
        /// </summary>
        public double? MaxStaticTorque { get; }

        /// <summary>
        /// Maximum torque of load cycle with and without electrical braking [Nm]
        /// </summary>
        public double MaximumTorque => Math.Max(DimensioningMaxTorque, ElectricalBrakeMaxTorque);

        /// <summary>
        /// Speed at maximum torque [rpm]
        /// </summary>
        public double SpeedAtMaximumTorque { get; }

        /// <summary>
        /// Maximum speed of load cycle with and without electrical braking [rpm]
        /// </summary>
        public double MaximumSpeed { get; }

        /// <summary>
        /// Maximum load inertia [kgm2]
        /// </summary>
        public double MaximumInertiaOfLoad { get; }

        /// <summary>
        /// Is the mechanical holding brake is used
        /// </summary>
        public bool MechanicalHoldingBrakeUsed { get; }

        /// <summary>
        /// Maximum torque without electrical braking [Nm]
        /// </summary>
        public double DimensioningMaxTorque { get; }

        /// <summary>
        /// Maximum torque with electrical braking [Nm]
        /// </summary>
        public double ElectricalBrakeMaxTorque { get; }

        /// <summary>
        /// Maximum speed with electrical braking [rpm]
        /// </summary>
        public double SpeedAtElectricalBrakeMaxTorque { get; }

        /// <summary>
        /// Operation point torque [Nm]
        /// </summary>
        public double OperationPointTorque { get; }

        /// <summary>
        /// Operation point speed [rpm]
        /// </summary>
        public double OperationPointSpeed { get; }

        /// <summary>
        /// Operation point power [W]
        /// </summary>
        public double OperationPointPower { get; }

        /// <summary>
        /// Maximum motor torque of any characteristic [Nm]
        /// </summary>
        public double MaxTorqueLoadCharacteristic { get; }

        /// <summary>
        /// Motor speed at max torque of any characteristic [rpm]
        /// </summary>
        public double SpeedAtMaxTorqueLoadCharacteristic { get; }

        /// <summary>
        /// Maximum motor torque of additional load points [Nm]
        /// </summary>
        public double MaxTorqueAdditionalLoadPoints { get; }

        /// <summary>
        /// Motor speed at maximum torque of additional load points [rpm]
        /// </summary>
        public double SpeedAtMaxTorqueAdditionalLoadPoints { get; }

        /// <summary>
        /// Tension torque applied by the application at the motor
        /// </summary>
        public double? TensionTorqueAtMotor { get; }

        /// <inherit />
        public override bool Equals(object obj)
        {
            // Comparing an instance with itself returns true at once, without running the field
            // checks below.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // A null argument or an object of another type fails this pattern match, so
            // Equals(null) returns false.
            if (!(obj is RequirementsForMotor otherRequirementsForMotor))
            {
                return false;
            }

            // Fields are checked one by one and the first mismatch returns false, so the remaining
            // comparisons are skipped.
            if (!Significance.Compare.Double.IsEqual(EffectiveTorque, otherRequirementsForMotor.EffectiveTorque))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(AverageSpeed, otherRequirementsForMotor.AverageSpeed))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(EffectivePower, otherRequirementsForMotor.EffectivePower))
            {
                return false;
            }

            // MaxStaticTorque is nullable, so the double? overload of the helper is used, and that
            // helper decides how null pairs compare.
            if (!Significance.Compare.Double.IsEqual(MaxStaticTorque, otherRequirementsForMotor.MaxStaticTorque))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(DimensioningMaxTorque, otherRequirementsForMotor.DimensioningMaxTorque))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(ElectricalBrakeMaxTorque, otherRequirementsForMotor.ElectricalBrakeMaxTorque))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(SpeedAtElectricalBrakeMaxTorque, otherRequirementsForMotor.SpeedAtElectricalBrakeMaxTorque))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(SpeedAtMaximumTorque, otherRequirementsForMotor.SpeedAtMaximumTorque))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(MaximumSpeed, otherRequirementsForMotor.MaximumSpeed))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(MaximumInertiaOfLoad, otherRequirementsForMotor.MaximumInertiaOfLoad))
            {
                return false;
            }

            // The brake flag is a bool and is compared exactly.
            if (MechanicalHoldingBrakeUsed != otherRequirementsForMotor.MechanicalHoldingBrakeUsed)
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(OperationPointTorque, otherRequirementsForMotor.OperationPointTorque))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(OperationPointSpeed, otherRequirementsForMotor.OperationPointSpeed))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(OperationPointPower, otherRequirementsForMotor.OperationPointPower))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(MaxTorqueLoadCharacteristic, otherRequirementsForMotor.MaxTorqueLoadCharacteristic))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(SpeedAtMaxTorqueLoadCharacteristic, otherRequirementsForMotor.SpeedAtMaxTorqueLoadCharacteristic))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(MaxTorqueAdditionalLoadPoints, otherRequirementsForMotor.MaxTorqueAdditionalLoadPoints))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(SpeedAtMaxTorqueAdditionalLoadPoints, otherRequirementsForMotor.SpeedAtMaxTorqueAdditionalLoadPoints))
            {
                return false;
            }

            // TensionTorqueAtMotor is the second nullable field and goes through the same double?
            // overload as MaxStaticTorque.
            if (!Significance.Compare.Double.IsEqual(TensionTorqueAtMotor, otherRequirementsForMotor.TensionTorqueAtMotor))
            {
                return false;
            }

            // Reaching this point means all 19 stored values matched.
            return true;
        }

        /// <inherit />
        public override int GetHashCode()
        {
            // Values are added in constructor order, and System.HashCode is order-sensitive, so
            // reordering these calls changes every hash.
            HashCode hashCode = new HashCode();

            hashCode.Add(EffectiveTorque);
            hashCode.Add(AverageSpeed);
            hashCode.Add(EffectivePower);
            // A null MaxStaticTorque is added as a null double? and still contributes to the hash.
            hashCode.Add(MaxStaticTorque);

            hashCode.Add(DimensioningMaxTorque);
            hashCode.Add(ElectricalBrakeMaxTorque);
            hashCode.Add(SpeedAtElectricalBrakeMaxTorque);
            hashCode.Add(SpeedAtMaximumTorque);
            hashCode.Add(MaximumSpeed);
            hashCode.Add(MaximumInertiaOfLoad);
            hashCode.Add(MechanicalHoldingBrakeUsed);

            hashCode.Add(OperationPointTorque);
            hashCode.Add(OperationPointSpeed);
            hashCode.Add(OperationPointPower);

            hashCode.Add(MaxTorqueLoadCharacteristic);
            hashCode.Add(SpeedAtMaxTorqueLoadCharacteristic);
            hashCode.Add(MaxTorqueAdditionalLoadPoints);
            hashCode.Add(SpeedAtMaxTorqueAdditionalLoadPoints);

            hashCode.Add(TensionTorqueAtMotor);

            // System.HashCode is seeded randomly per process, so this value differs between runs
            // and must not be persisted or compared across processes.
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Passes every stored value back into the constructor in its parameter order. All fields
        /// are double, double? or bool, so the copy shares no state with the source.
        /// </summary>
        public RequirementsForMotor Clone()
        {
            return new RequirementsForMotor(EffectiveTorque, AverageSpeed, EffectivePower, MaxStaticTorque,
            DimensioningMaxTorque, ElectricalBrakeMaxTorque, SpeedAtElectricalBrakeMaxTorque, SpeedAtMaximumTorque, MaximumSpeed,
            MaximumInertiaOfLoad, MechanicalHoldingBrakeUsed,
            OperationPointTorque, OperationPointSpeed, OperationPointPower,
            MaxTorqueLoadCharacteristic, SpeedAtMaxTorqueLoadCharacteristic,
            MaxTorqueAdditionalLoadPoints, SpeedAtMaxTorqueAdditionalLoadPoints,
            TensionTorqueAtMotor);
        }
    }
}
