/*
 * Holds the user's ramp-up inputs as an immutable set of nine values: power limits, two flags that
 * choose whether ramp-up and ramp-down enter the DC-link power calculation, load and shaft values,
 * and speed and torque limits. RampUpPowerCalculator reads the two flags to decide which result
 * values to fill. Equality compares numeric values through the significance library's
 * Double.IsEqual and flags exactly, and cloning passes all nine values to a new instance.
 */
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.RampUp
{
    /// <summary>
    /// Every property is get-only and set once in the constructor, so an instance never changes
    /// after creation.
    /// </summary>
    public class RampUpUserInputSettings : EqualityComparerBase<RampUpUserInputSettings>, ICloneable<RampUpUserInputSettings>
    {
        public SZDouble? UsedMaximumInfeedPower { get; }

        public SZDouble? UsedMaximumRegenerativeOrBrakingPower { get; }

        /// <summary>
        /// When this and ConsiderRampDownInDcLinkPowerCalculation are both false,
        /// RampUpPowerCalculator returns an all-null result without running its calculator.
        /// </summary>
        public bool ConsiderRampUpInDcLinkPowerCalculation { get; }

        public bool ConsiderRampDownInDcLinkPowerCalculation { get; }

        public SZDouble? LoadInertiaAtMotorShaft { get; }

        public SZDouble? CounterTorqueAtMotorShaft { get; }

        public bool UseLoadAsAdditionalCounterTorque { get; }

        public SZDouble? MaxRampUpSpeed { get; }

        public SZDouble? MechanicalTorqueLimit { get; }

        /// <summary>
        /// The constructor accepts any values, including nulls and two false flags; no range or
        /// consistency check happens here.
        /// </summary>
        public RampUpUserInputSettings(SZDouble? usedMaximumInfeedPower, SZDouble? usedMaximumRegenerativeOrBrakingPower,
            bool considerRampUpInDcLinkPowerCalculation, bool considerRampDownInDcLinkPowerCalculation,
            SZDouble? loadInertiaAtMotorShaft, SZDouble? counterTorqueAtMotorShaft, bool useLoadAsAdditionalCounterTorque,
            SZDouble? maxRampUpSpeed, SZDouble? mechanicalTorqueLimit)
        {
            UsedMaximumInfeedPower = usedMaximumInfeedPower;
            UsedMaximumRegenerativeOrBrakingPower = usedMaximumRegenerativeOrBrakingPower;
            ConsiderRampUpInDcLinkPowerCalculation = considerRampUpInDcLinkPowerCalculation;
            ConsiderRampDownInDcLinkPowerCalculation = considerRampDownInDcLinkPowerCalculation;
            LoadInertiaAtMotorShaft = loadInertiaAtMotorShaft;
            CounterTorqueAtMotorShaft = counterTorqueAtMotorShaft;
            UseLoadAsAdditionalCounterTorque = useLoadAsAdditionalCounterTorque;
            MaxRampUpSpeed = maxRampUpSpeed;
            MechanicalTorqueLimit = mechanicalTorqueLimit;
        }

        public RampUpUserInputSettings Clone()
        {
            // Arguments follow the constructor's order; a reordered parameter list must be
            // mirrored here, since several positions share the SZDouble? type and a swap would
            // still compile.
            return new RampUpUserInputSettings(
                UsedMaximumInfeedPower,
                UsedMaximumRegenerativeOrBrakingPower,
                ConsiderRampUpInDcLinkPowerCalculation,
                ConsiderRampDownInDcLinkPowerCalculation,
                LoadInertiaAtMotorShaft,
                CounterTorqueAtMotorShaft,
                UseLoadAsAdditionalCounterTorque,
                MaxRampUpSpeed,
                MechanicalTorqueLimit);
        }

        public override bool Equals(object obj)
        {
            // A reference match short-circuits before any value comparison; null and other types
            // are rejected next.
            if (ReferenceEquals(this, obj)) return true;

            if (obj is null)
            {
                return false;
            }

            if (obj is not RampUpUserInputSettings other)
            {
                return false;
            }

            // Numeric fields go through Double.IsEqual, which receives the nullable values
            // directly, so the null cases are left to that method.
            if (!Double.IsEqual(UsedMaximumInfeedPower, other.UsedMaximumInfeedPower))
            {
                return false;
            }

            if (!Double.IsEqual(UsedMaximumRegenerativeOrBrakingPower, other.UsedMaximumRegenerativeOrBrakingPower))
            {
                return false;
            }

            // The two flags and UseLoadAsAdditionalCounterTorque are compared exactly.
            if (ConsiderRampUpInDcLinkPowerCalculation != other.ConsiderRampUpInDcLinkPowerCalculation)
            {
                return false;
            }

            if (ConsiderRampDownInDcLinkPowerCalculation != other.ConsiderRampDownInDcLinkPowerCalculation)
            {
                return false;
            }

            if (!Double.IsEqual(LoadInertiaAtMotorShaft, other.LoadInertiaAtMotorShaft))
            {
                return false;
            }

            if (!Double.IsEqual(CounterTorqueAtMotorShaft, other.CounterTorqueAtMotorShaft))
            {
                return false;
            }

            if (UseLoadAsAdditionalCounterTorque != other.UseLoadAsAdditionalCounterTorque)
            {
                return false;
            }

            if (!Double.IsEqual(MaxRampUpSpeed, other.MaxRampUpSpeed))
            {
                return false;
            }

            if (!Double.IsEqual(MechanicalTorqueLimit, other.MechanicalTorqueLimit))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Adds all nine values in declaration order, the same fields Equals compares; a field
            // added to the class needs to be added here, in Equals and in Clone.
            HashCode hashCode = new HashCode();

            hashCode.Add(UsedMaximumInfeedPower);
            hashCode.Add(UsedMaximumRegenerativeOrBrakingPower);
            hashCode.Add(ConsiderRampUpInDcLinkPowerCalculation);
            hashCode.Add(ConsiderRampDownInDcLinkPowerCalculation);
            hashCode.Add(LoadInertiaAtMotorShaft);
            hashCode.Add(CounterTorqueAtMotorShaft);
            hashCode.Add(UseLoadAsAdditionalCounterTorque);
            hashCode.Add(MaxRampUpSpeed);
            hashCode.Add(MechanicalTorqueLimit);

            return hashCode.ToHashCode();
        }
    }
}
