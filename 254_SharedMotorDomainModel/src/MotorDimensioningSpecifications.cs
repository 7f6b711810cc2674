/*
 * Holds a fixed set of motor dimensioning choices as an immutable value, plus static rules that
 * decide which of those choices apply in a given configuration. Json.NET builds instances through
 * the attributed constructor, and callers derive copies through the copy constructor or Clone.
 * Equals and GetHashCode compare every property, so two instances with the same choices count as
 * equal. The IsAvailable_ and IsEnabled_ predicates share no state; each derives its answer only
 * from its arguments. A new property has to be added to both constructors, Clone, Equals and
 * GetHashCode, or copies and comparisons will silently ignore it.
 */
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Contains dimensioning specifications of motor, which are used to dimension a motor.
    /// </summary>
    public class MotorDimensioningSpecifications : EqualityComparerBase<MotorDimensioningSpecifications>, ICloneable<MotorDimensioningSpecifications>
    {
        /// <summary>
        /// Json.NET uses this constructor when deserializing, matching each parameter by name to a
        /// JSON property. The lists are stored as the references passed in, so later changes to a
        /// caller's mutable list show through this object.
        /// </summary>
        [JsonConstructor]
        public MotorDimensioningSpecifications(
            BrakeRequired? brakeRequired,
            IReadOnlyList<CoolingMethod> coolingMethods,
            OptimizedFor? optimizedFor,
            EfficiencyClass? efficiencyClass,
            PoleSpeedFrequencySelection? poleSpeedFrequency,
            WindingsSelection? windings,
            ControlMode? selectedControlMode,
            TemperatureClass? selectedTemperatureClass,
            SZDouble? inertiaRatioLimit,
            SpeedRange? speedRange,
            InverterMounting? inverterMounting,
            DaisyChain? daisyChain,
            PulseFrequency? pulseFrequency,
            IReadOnlyList<InertiaClass> inertiaClasses,
            IReadOnlyList<RatedSpeed> ratedSpeeds,
            GearLubricant? gearLubricantType,
            SZDouble? assumedOrSelectedMotorCableLength)
        {
            BrakeRequired = brakeRequired;
            CoolingMethods = coolingMethods;
            OptimizedFor = optimizedFor;
            EfficiencyClass = efficiencyClass;
            PoleSpeedFrequency = poleSpeedFrequency;
            Windings = windings;
            SelectedControlMode = selectedControlMode;
            SelectedTemperatureClass = selectedTemperatureClass;
            InertiaRatioLimit = inertiaRatioLimit;
            SpeedRange = speedRange;
            InverterMounting = inverterMounting;
            DaisyChain = daisyChain;
            PulseFrequency = pulseFrequency;
            InertiaClasses = inertiaClasses;
            RatedSpeeds = ratedSpeeds;
            GearLubricantType = gearLubricantType;
            AssumedOrSelectedMotorCableLength = assumedOrSelectedMotorCableLength;
        }

        /// <summary>
        /// A null source gives an instance whose properties are all null, because every read goes
        /// through ?. instead of throwing. The lists are shared with the source, not copied.
        /// </summary>
        public MotorDimensioningSpecifications(MotorDimensioningSpecifications source)
        {
            BrakeRequired = source?.BrakeRequired;
            CoolingMethods = source?.CoolingMethods;
            OptimizedFor = source?.OptimizedFor;
            EfficiencyClass = source?.EfficiencyClass;
            PoleSpeedFrequency = source?.PoleSpeedFrequency;
            Windings = source?.Windings;
            SelectedControlMode = source?.SelectedControlMode;
            SelectedTemperatureClass = source?.SelectedTemperatureClass;
            InertiaRatioLimit = source?.InertiaRatioLimit;
            SpeedRange = source?.SpeedRange;
            InverterMounting = source?.InverterMounting;
            DaisyChain = source?.DaisyChain;
            PulseFrequency = source?.PulseFrequency;
            InertiaClasses = source?.InertiaClasses;
            RatedSpeeds = source?.RatedSpeeds;
            GearLubricantType = source?.GearLubricantType;
            AssumedOrSelectedMotorCableLength = source?.AssumedOrSelectedMotorCableLength;
        }

        /// <summary>
        /// All properties are get-only, so values are fixed at construction and changes are made by
        /// building a new instance.
        /// </summary>
        public BrakeRequired? BrakeRequired { get; }
        public IReadOnlyList<CoolingMethod> CoolingMethods { get; }
        public OptimizedFor? OptimizedFor { get; }
        public EfficiencyClass? EfficiencyClass { get; }
        public PoleSpeedFrequencySelection? PoleSpeedFrequency { get; }
        public WindingsSelection? Windings { get; }
        public ControlMode? SelectedControlMode { get; }
        public TemperatureClass? SelectedTemperatureClass { get; }
        public SZDouble? InertiaRatioLimit { get; }
        public SpeedRange? SpeedRange { get; }
        public InverterMounting? InverterMounting { get; }
        public DaisyChain? DaisyChain { get; }
        public PulseFrequency? PulseFrequency { get; } 
        public IReadOnlyList<InertiaClass> InertiaClasses { get; }
        public IReadOnlyList<RatedSpeed> RatedSpeeds { get; }
        public GearLubricant? GearLubricantType { get; }
        public SZDouble? AssumedOrSelectedMotorCableLength { get; }

        /// <summary>
        /// Only InertiaClasses and RatedSpeeds are copied with CloneList, and the ?. keeps a null
        /// list null. CoolingMethods and every other value are passed through, so that list
        /// reference is shared with the original.
        /// </summary>
        public MotorDimensioningSpecifications Clone()
        {
            return new MotorDimensioningSpecifications(
                BrakeRequired,
                CoolingMethods,
                OptimizedFor,
                EfficiencyClass,
                PoleSpeedFrequency,
                Windings,
                SelectedControlMode,
                SelectedTemperatureClass,
                InertiaRatioLimit,
                SpeedRange,
                InverterMounting,
                DaisyChain,
                PulseFrequency,
                InertiaClasses?.CloneList(),
                RatedSpeeds?.CloneList(),
                GearLubricantType,
                AssumedOrSelectedMotorCableLength);
        }

        /// <summary>
        /// The checks run in the same order as the properties are declared and stop at the first
        /// mismatch. A null obj fails the type pattern and returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is MotorDimensioningSpecifications otherObj))
            {
                return false;
            }

            if (!BrakeRequired.Equals(otherObj.BrakeRequired))
            {
                return false;
            }

            // Lists go through SequenceEqualSafe rather than Equals, so two separate lists can
            // count as equal based on what they contain.
            if (!CoolingMethods.SequenceEqualSafe(otherObj.CoolingMethods))
            {
                return false;
            }

            if (!OptimizedFor.Equals(otherObj.OptimizedFor))
            {
                return false;
            }

            if (!EfficiencyClass.Equals(otherObj.EfficiencyClass))
            {
                return false;
            }


            if (!PoleSpeedFrequency.Equals(otherObj.PoleSpeedFrequency))
            {
                return false;
            }

            if (!Windings.Equals(otherObj.Windings))
            {
                return false;
            }

            if (!SelectedControlMode.Equals(otherObj.SelectedControlMode))
            {
                return false;
            }

            if (!SelectedTemperatureClass.Equals(otherObj.SelectedTemperatureClass))
            {
                return false;
            }

            if (!InertiaRatioLimit.Equals(otherObj.InertiaRatioLimit))
            {
                return false;
            }

            if (!SpeedRange.Equals(otherObj.SpeedRange))
            {
                return false;
            }

            if (!InverterMounting.Equals(otherObj.InverterMounting))
            {
                return false;
            }

            if (!DaisyChain.Equals(otherObj.DaisyChain))
            {
                return false;
            }

            if (!PulseFrequency.Equals(otherObj.PulseFrequency))
            {
                return false;
            }

            if (!InertiaClasses.SequenceEqualSafe(otherObj.InertiaClasses))
            {
                return false;
            }

            if (!RatedSpeeds.SequenceEqualSafe(otherObj.RatedSpeeds))
            {
                return false;
            }

            if (!GearLubricantType.Equals(otherObj.GearLubricantType))
            {
                return false;
            }

            // Unlike the other scalar properties, the cable length is compared with the
            // Compare.Double.IsEqual helper instead of its own Equals.
            if (!Compare.Double.IsEqual(AssumedOrSelectedMotorCableLength, otherObj.AssumedOrSelectedMotorCableLength))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The hash is built by repeatedly multiplying the running value by a constant and adding
        /// the next property's hash. Arithmetic overflow wraps unless the project compiles with
        /// overflow checking. Lists are hashed with GetEnumerableHashCode, matching the sequence
        /// comparison in Equals. Reordering these lines changes the hash values but not their
        /// correctness.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 300223126;
            hashCode = (hashCode * -1521134295) + BrakeRequired.GetHashCode();
            hashCode = (hashCode * -1521134295) + CoolingMethods.GetEnumerableHashCode();
            hashCode = (hashCode * -1521134295) + OptimizedFor.GetHashCode();
            hashCode = (hashCode * -1521134295) + EfficiencyClass.GetHashCode();
            hashCode = (hashCode * -1521134295) + PoleSpeedFrequency.GetHashCode();
            hashCode = (hashCode * -1521134295) + Windings.GetHashCode();
            hashCode = (hashCode * -1521134295) + SelectedControlMode.GetHashCode();
            hashCode = (hashCode * -1521134295) + SelectedTemperatureClass.GetHashCode();
            hashCode = (hashCode * -1521134295) + InertiaRatioLimit.GetHashCode();
            hashCode = (hashCode * -1521134295) + SpeedRange.GetHashCode();
            hashCode = (hashCode * -1521134295) + InverterMounting.GetHashCode();
            hashCode = (hashCode * -1521134295) + DaisyChain.GetHashCode();
            hashCode = (hashCode * -1521134295) + PulseFrequency.GetHashCode();
            hashCode = (hashCode * -1521134295) + InertiaClasses.GetEnumerableHashCode();
            hashCode = (hashCode * -1521134295) + RatedSpeeds.GetEnumerableHashCode();
            hashCode = (hashCode * -1521134295) + GearLubricantType.GetHashCode();
            hashCode = (hashCode * -1521134295) + AssumedOrSelectedMotorCableLength.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Pole/speed/frequency is offered only for a mains motor at a converter outside an Axis4
        /// drive system. For example, Servo with false returns false.
        /// </summary>
        public static bool IsAvailable_PoleSpeedFrequency(MotorSolution motorSolution, bool isAxis4DriveSystem)
        {
            return motorSolution == MotorSolution.MainsMotorAtConverter && !isAxis4DriveSystem;
        }

        public static bool IsAvailable_Windings(MotorSolution motorSolution, bool isAxis4DriveSystem)
        {
            return motorSolution == MotorSolution.MainsMotorAtConverter && !isAxis4DriveSystem;
        }

        /// <summary>
        /// The brake is always offered. Whether it can be edited is decided separately by
        /// IsEnabled_Brake.
        /// </summary>
        public static bool IsAvailable_Brake()
        {
            return true;
        }

        /// <summary>
        /// The Alien check runs first. An Alien solution is therefore enabled whatever the spindle
        /// and torque helpers report for it.
        /// </summary>
        public static bool IsEnabled_Brake(MotorSolution motorSolution)
        {
            if(motorSolution == MotorSolution.Alien)
            {
                return true;
            }

            // Not available if motor is a spindle/torque motor.
            if (motorSolution.IsSpindleMotor() || motorSolution.IsTorqueMotor())
            {
                return false;
            }

            return true;
        }

        public static bool IsAvailable_EnergyEfficiency(MotorSolution motorSolution, bool isAxis4DriveSystem)
        {
            return motorSolution == MotorSolution.MainsMotorAtConverter && !isAxis4DriveSystem;
        }

        /// <summary>
        /// Unlike its neighbours, this does not depend on the motor solution. Only the Axis4 flag
        /// matters.
        /// </summary>
        public static bool IsAvailable_CoolingMethod(bool isAxis4DriveSystem)
        {
            return !isAxis4DriveSystem;
        }

        /// <summary>
        /// This is the only rule here tied to a linear motor solution.
        /// </summary>
        public static bool IsAvailable_OptimizedFor(MotorSolution motorSolution, bool isAxis4DriveSystem)
        {
            return motorSolution == MotorSolution.Linear && !isAxis4DriveSystem;
        }


        /// <summary>
        /// A null or disabled portfolio yields false before the category is read. Of the categories
        /// shown, only Standard gives true, which is the opposite of IsAvailable_GearLubricant and
        /// IsAvailable_GearBoxRating.
        /// </summary>
        public static bool IsAvailable_GearboxSettings(GearboxPortfolio gearboxPortfolio)
        {
            if (gearboxPortfolio == null || !gearboxPortfolio.IsEnabled)
            {
                return false;
            }

            bool isAvailable = false;

            // Categories not listed fall to default and give false. A new category stays
            // unavailable until a case is added here.
            switch (gearboxPortfolio.GearboxCategory)
            {
                case GearboxCategory.Planetary:
                case GearboxCategory.ExtraLowVoltageServo:
                    isAvailable = false;
                    break;
                case GearboxCategory.Standard:
                    isAvailable = true;
                    break;
                default:
                    isAvailable = false;
                    break;
            }

            return isAvailable;
        }

        /// <summary>
        /// This takes the enabled flag and the category directly instead of a portfolio object, so
        /// there is no null check. For example, false with Planetary returns false, and true with
        /// Planetary returns true.
        /// </summary>
        public static bool IsAvailable_GearLubricant(bool isGearboxPortfolioEnabled, GearboxCategory gearboxCategory)
        {
            if (!isGearboxPortfolioEnabled)
            {
                return false;
            }

            bool isAvailable = false;

            switch (gearboxCategory)
            {
                case GearboxCategory.Planetary:
                case GearboxCategory.ExtraLowVoltageServo:
                    isAvailable = true;
                    break;
                case GearboxCategory.Standard:
                    isAvailable = false;
                    break;
                default:
                    isAvailable = false;
                    break;
            }

            return isAvailable;
        }

        /// <summary>
        /// This gives the same answer as IsAvailable_GearLubricant for an enabled portfolio, but it
        /// reads from the interface and treats a null portfolio as unavailable.
        /// </summary>
        public static bool IsAvailable_GearBoxRating(IGearboxPortfolio gearboxPortfolio)
        {
            if (gearboxPortfolio == null || !gearboxPortfolio.IsEnabled)
            {
                return false;
            }

            return gearboxPortfolio.GearboxCategory == GearboxCategory.Planetary ||
                   gearboxPortfolio.GearboxCategory == GearboxCategory.ExtraLowVoltageServo;
        }

        /// <summary>
        /// Rated speed and inertia class apply to the same case: a Servo solution outside an Axis4
        /// drive system.
        /// </summary>
        public static bool IsAvailable_RatedSpeed(MotorSolution motorSolution, bool isAxis4DriveSystem)
        {
            return motorSolution == MotorSolution.Servo && !isAxis4DriveSystem;
        }

        public static bool IsAvailable_InertiaClass(MotorSolution motorSolution, bool isAxis4DriveSystem)
        {
            return motorSolution == MotorSolution.Servo && !isAxis4DriveSystem;
        }

        public static bool IsAvailable_TemperatureClass(MotorSolution motorSolution, bool isAxis4DriveSystem)
        {
            return motorSolution == MotorSolution.MainsMotorAtConverter && !isAxis4DriveSystem;
        }

        /// <summary>
        /// Pulse frequency and inverter mounting are the reverse of most rules here, because they
        /// are offered only inside an Axis4 drive system.
        /// </summary>
        public static bool IsAvailable_PulseFrequency(bool isAxis4DriveSystem)
        {
            return isAxis4DriveSystem;
        }

        public static bool IsAvailable_InverterMounting(bool isAxis4DriveSystem)
        {
            return isAxis4DriveSystem;
        }

        /// <summary>
        /// Both conditions must hold. An Axis4 system with motorMounted false gives false.
        /// </summary>
        public static bool IsAvailable_DaisyChainSupply(bool isAxis4DriveSystem, bool motorMounted)
        {
            return isAxis4DriveSystem && motorMounted;
        }

        /// <summary>
        /// Availability depends only on the axis drive type. Only MultiAxis gives true.
        /// </summary>
        public static bool IsAvailable_AssumedOrSelectedMotorCableLength(AxisDriveType axisDriveType)
        {
            return axisDriveType == AxisDriveType.MultiAxis;
        }

        /// <summary>
        /// Editing is allowed only for an extra-low-voltage solution with no motor cable selected
        /// yet. Selecting a cable turns this false, for example true and true gives false.
        /// </summary>
        public static bool IsEnabled_AssumedOrSelectedMotorCableLength(MotorSolution motorSolution, bool isMotorCableSelected)
        {
            return motorSolution.IsExtraLowVoltage() && !isMotorCableSelected;
        }
    }
}
