using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Represents the status of the dimensioning process of a motor.
    /// </summary>
    [Serializable]
    public class MotorDimensioningStatusDimensioningSpecs : EqualityComparerBase<MotorDimensioningStatusDimensioningSpecs>, ISerializable
    {
        /// <summary>
        /// Gets the sum state of all specified validation results.
        /// </summary>
        /// <value>
        /// The sum.
        /// </value>
        public ValidationResult SumState
        {
            // Built fresh from the current properties on every read, so nothing is cached and a
            // new check only counts once it is added to this list. The list holds all fifteen
            // results; how they combine, and how NotRelevant entries are treated, is decided by
            // SumStateCalculator.
            get
            {
                // Any new result property must also be added to every constructor, GetObjectData,
                // the serialization constructor, Equals and GetHashCode, or it will be dropped
                // from the sum, lost on a round trip or ignored when comparing.
                return SumStateCalculator.GetSumState(
                    new List<ValidationResult>
                    {
                        Ok_BrakeRequired,
                        Ok_EfficiencyClass,
                        Ok_Frequency,
                        Ok_NumberOfPoles,
                        Ok_OptimizedFor,
                        Ok_CoolingMethod,
                        Ok_Winding,
                        OK_TemperatureClass,
                        OK_SpeedRange,
                        OK_InverterMounting,
                        OK_DaisyChainSupply,
                        OK_PulseFrequency,
                        OK_InertiaClass,
                        OK_RatedSpeed,
                        OK_ControlMode
                    }
                );
            }
        }

        /// <summary>
        /// Gets the ok brake required.
        /// </summary>
        /// <value>
        /// The ok brake required.
        /// </value>
        public ValidationResult Ok_BrakeRequired { get; }

        /// <summary>
        /// Gets the ok efficiency class.
        /// </summary>
        /// <value>
        /// The ok efficiency class.
        /// </value>
        public ValidationResult Ok_EfficiencyClass { get; }

        /// <summary>
        /// Gets the ok frequency.
        /// </summary>
        /// <value>
        /// The ok frequency.
        /// </value>
        public ValidationResult Ok_Frequency { get; }

        /// <summary>
        /// Gets the ok number of poles.
        /// </summary>
        /// <value>
        /// The ok number of poles.
        /// </value>
        public ValidationResult Ok_NumberOfPoles { get; }

        /// <summary>
        /// Gets the ok optimized for.
        /// </summary>
        /// <value>
        /// The ok optimized for.
        /// </value>
        public ValidationResult Ok_OptimizedFor { get; }

        /// <summary>
        /// Gets the state of the ok cooling method.
        /// </summary>
        /// <value>
        /// The state of the ok cooling method.
        /// </value>
        public ValidationResult Ok_CoolingMethod { get; }

        /// <summary>
        /// Gets the ok winding.
        /// </summary>
        /// <value>
        /// The ok winding.
        /// </value>
        public ValidationResult Ok_Winding { get; }

        /// <summary>
        /// Gets the ok temperature class.
        /// </summary>
        /// <value>
        /// The ok temperature class.
        /// </value>
        public ValidationResult OK_TemperatureClass { get; }

        /// <summary>
        /// Gets the OK speed range.
        /// </summary>
        /// <value>
        /// The OK speed range.
        /// </value>
        public ValidationResult OK_SpeedRange { get; }

        /// <summary>
        /// Gets the OK inverter mounting.
        /// </summary>
        /// <value>
        /// The OK inverter mounting.
        /// </value>
        public ValidationResult OK_InverterMounting { get; }

        /// <summary>
        /// Gets the state of the ok inertia class.
        /// </summary>
        /// <value>
        /// The state of the ok inertia class.
        /// </value>
        public ValidationResult OK_InertiaClass { get; }

        /// <summary>
        /// Gets the state of the ok rated speed.
        /// </summary>
        /// <value>
        /// The state of the ok rated speed.
        /// </value>
        public ValidationResult OK_RatedSpeed { get; }

        /// <summary>
        /// Gets the ok daisy chain supply.
        /// </summary>
        /// <value>
        /// The ok daisy chain supply.
        /// </value>
        public ValidationResult OK_DaisyChainSupply { get; }

        /// <summary>
        /// Gets the ok pulse frequency.
        /// </summary>
        /// <value>
        /// The ok pulse frequency.
        /// </value>
        public ValidationResult OK_PulseFrequency { get; }

        /// <summary>
        /// Gets the state of the ok control mode.
        /// </summary>
        /// <value>
        /// The state of the ok control mode.
        /// </value>
        public ValidationResult OK_ControlMode { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorDimensioningStatusDimensioningSpecs" /> class.
        /// </summary>
        public MotorDimensioningStatusDimensioningSpecs()
        {
            // The parameterless constructor starts every check, including the four drive-system
            // checks, at Ok. An empty status therefore passes unless a check is set otherwise.
            Ok_BrakeRequired = ValidationResult.Ok;
            Ok_EfficiencyClass = ValidationResult.Ok;
            Ok_Frequency = ValidationResult.Ok;
            Ok_NumberOfPoles = ValidationResult.Ok;
            Ok_OptimizedFor = ValidationResult.Ok;
            Ok_CoolingMethod = ValidationResult.Ok;
            Ok_Winding = ValidationResult.Ok;
            OK_TemperatureClass = ValidationResult.Ok;
            OK_InertiaClass = ValidationResult.Ok;
            OK_RatedSpeed = ValidationResult.Ok;
            OK_SpeedRange = ValidationResult.Ok;
            OK_InverterMounting = ValidationResult.Ok;
            OK_DaisyChainSupply = ValidationResult.Ok;
            OK_PulseFrequency = ValidationResult.Ok;
            OK_ControlMode = ValidationResult.Ok;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorDimensioningStatusDimensioningSpecs" /> class.
        /// </summary>
        /// <param name="okBrakeRequired">The ok brake required.</param>
        /// <param name="okEfficiencyClass">The ok efficiency class.</param>
        /// <param name="okFrequency">The ok frequency.</param>
        /// <param name="okNumberOfPoles">The ok number of poles.</param>
        /// <param name="okOptimizedFor">The ok optimized for.</param>
        /// <param name="okCoolingMethod">The ok cooling method.</param>
        /// <param name="okWinding">The ok winding.</param>
        /// <param name="okTemperatureClass">The ok temperature class.</param>
        /// <param name="okInertiaClass">The ok inertia class.</param>
        /// <param name="okRatedSpeed">The ok rated speed.</param>
        /// <param name="okControlMode">The ok control mode.</param>
        public MotorDimensioningStatusDimensioningSpecs(
            ValidationResult okBrakeRequired, 
            ValidationResult okEfficiencyClass, 
            ValidationResult okFrequency, 
            ValidationResult okNumberOfPoles, 
            ValidationResult okOptimizedFor, 
            ValidationResult okCoolingMethod, 
            ValidationResult okWinding, 
            ValidationResult okTemperatureClass,
            ValidationResult okInertiaClass, 
            ValidationResult okRatedSpeed,
            ValidationResult okControlMode)
        {
            // This overload has no parameters for speed range, inverter mounting, daisy chain
            // supply or pulse frequency. Those four are fixed to NotRelevant below rather than Ok,
            // unlike the parameterless constructor.
            Ok_BrakeRequired = okBrakeRequired;
            Ok_EfficiencyClass = okEfficiencyClass;
            Ok_Frequency = okFrequency;
            Ok_NumberOfPoles = okNumberOfPoles;
            Ok_OptimizedFor = okOptimizedFor;
            Ok_CoolingMethod = okCoolingMethod;
            Ok_Winding = okWinding;
            OK_TemperatureClass = okTemperatureClass;
            // These four are the results that CreateForDriveSystem passes through. Here they are
            // marked NotRelevant instead of being guessed.
            OK_SpeedRange = ValidationResult.Irrelevant;
            OK_InverterMounting = ValidationResult.Irrelevant;
            OK_DaisyChainSupply = ValidationResult.Irrelevant;
            OK_PulseFrequency = ValidationResult.Irrelevant;
            OK_InertiaClass = okInertiaClass;
            OK_RatedSpeed = okRatedSpeed;
            OK_ControlMode = okControlMode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorDimensioningStatusDimensioningSpecs" /> class.
        /// </summary>
        /// <param name="okBrakeRequired">The ok brake required.</param>
        /// <param name="okEfficiencyClass">The ok efficiency class.</param>
        /// <param name="okFrequency">The ok frequency.</param>
        /// <param name="okNumberOfPoles">The ok number of poles.</param>
        /// <param name="okOptimizedFor">The ok optimized for.</param>
        /// <param name="okCoolingMethod">The ok cooling method.</param>
        /// <param name="okWinding">The ok winding.</param>
        /// <param name="okTemperatureClass">The ok temperature class.</param>
        /// <param name="okSpeedRange">The ok speed range.</param>
        /// <param name="okInverterMounting">The ok inverter mounting.</param>
        /// <param name="okDaisyChainSupply">The ok daisy chain supply.</param>
        /// <param name="okPulseFrequency">The ok pulse frequency.</param>
        /// <param name="okInertiaClass">The ok inertia class.</param>
        /// <param name="okRatedSpeed">The ok rated speed.</param>
        /// <param name="okControlMode">The ok control mode.</param>
        public MotorDimensioningStatusDimensioningSpecs(
            ValidationResult okBrakeRequired,
            ValidationResult okEfficiencyClass, 
            ValidationResult okFrequency, 
            ValidationResult okNumberOfPoles, 
            ValidationResult okOptimizedFor, 
            ValidationResult okCoolingMethod, 
            ValidationResult okWinding, 
            ValidationResult okTemperatureClass, 
            ValidationResult okSpeedRange,
            ValidationResult okInverterMounting,
            ValidationResult okDaisyChainSupply,
            ValidationResult okPulseFrequency,
            ValidationResult okInertiaClass, 
            ValidationResult okRatedSpeed, 
            ValidationResult okControlMode)
        {
            // Every field is set straight from its parameter. Callers must keep the positional
            // order, because all fifteen parameters share one type and a swap still compiles.
            Ok_BrakeRequired = okBrakeRequired;
            Ok_EfficiencyClass = okEfficiencyClass;
            Ok_Frequency = okFrequency;
            Ok_NumberOfPoles = okNumberOfPoles;
            Ok_OptimizedFor = okOptimizedFor;
            Ok_CoolingMethod = okCoolingMethod;
            Ok_Winding = okWinding;
            OK_TemperatureClass = okTemperatureClass;
            OK_SpeedRange = okSpeedRange;
            OK_InverterMounting = okInverterMounting;
            OK_DaisyChainSupply = okDaisyChainSupply;
            OK_PulseFrequency = okPulseFrequency;
            OK_InertiaClass = okInertiaClass;
            OK_RatedSpeed = okRatedSpeed;
            OK_ControlMode = okControlMode;
        }

        /// <summary>
        /// Create status that only includes data relevant for Drivesystem selection
        /// </summary>
        public static MotorDimensioningStatusDimensioningSpecs CreateForDriveSystem(
            ValidationResult okBrakeRequired,
            ValidationResult okSpeedRange,
            ValidationResult okInverterMounting,
            ValidationResult okDaisyChainSupply,
            ValidationResult okPulseFrequency)
        {
            // Named arguments keep this mapping correct even though every parameter has the same
            // type. Only the brake check and the four drive-system checks carry real results. The
            // other ten are NotRelevant, so they are not judged during drive system selection.
            return new MotorDimensioningStatusDimensioningSpecs(
                okBrakeRequired: okBrakeRequired,
                okEfficiencyClass: ValidationResult.Irrelevant,
                okFrequency: ValidationResult.Irrelevant,
                okNumberOfPoles: ValidationResult.Irrelevant,
                okOptimizedFor: ValidationResult.Irrelevant,
                okCoolingMethod: ValidationResult.Irrelevant,
                okWinding: ValidationResult.Irrelevant,
                okTemperatureClass: ValidationResult.Irrelevant,
                okSpeedRange: okSpeedRange,
                okInverterMounting: okInverterMounting,
                okDaisyChainSupply: okDaisyChainSupply,
                okPulseFrequency: okPulseFrequency,
                okInertiaClass: ValidationResult.Irrelevant,
                okRatedSpeed: ValidationResult.Irrelevant,
                okControlMode:ValidationResult.Irrelevant);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorDimensioningStatusDimensioningSpecs"/> class.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        public MotorDimensioningStatusDimensioningSpecs(
            SerializationInfo info,
            StreamingContext context)
        {
            // The entries are walked by name rather than read directly, so a stream that lacks a
            // field does not throw. Any property with no matching entry keeps its default value,
            // not the Ok used by the parameterless constructor.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                // Entry names are matched with nameof. Renaming a property therefore changes the
                // key and stops older streams from restoring that value. The keys must also stay
                // equal to the string literals in GetObjectData.
                switch (entry.Name)
                {
                    case nameof(Ok_BrakeRequired):
                        // The target type comes from the property's current default value. This
                        // only works while ValidationResult is a value type, because a null
                        // default would throw here.
                        Ok_BrakeRequired = (ValidationResult)info.GetValue(nameof(Ok_BrakeRequired), Ok_BrakeRequired.GetType());
                        break;
                    case nameof(Ok_EfficiencyClass):
                        Ok_EfficiencyClass = (ValidationResult)info.GetValue(nameof(Ok_EfficiencyClass), Ok_EfficiencyClass.GetType());
                        break;
                    case nameof(Ok_Frequency):
                        Ok_Frequency = (ValidationResult)info.GetValue(nameof(Ok_Frequency), Ok_Frequency.GetType());
                        break;
                    case nameof(Ok_NumberOfPoles):
                        Ok_NumberOfPoles = (ValidationResult)info.GetValue(nameof(Ok_NumberOfPoles), Ok_NumberOfPoles.GetType());
                        break;
                    case nameof(Ok_OptimizedFor):
                        Ok_OptimizedFor = (ValidationResult)info.GetValue(nameof(Ok_OptimizedFor), Ok_OptimizedFor.GetType());
                        break;
                    case nameof(Ok_CoolingMethod):
                        Ok_CoolingMethod = (ValidationResult)info.GetValue(nameof(Ok_CoolingMethod), Ok_CoolingMethod.GetType());
                        break;
                    case nameof(Ok_Winding):
                        Ok_Winding = (ValidationResult)info.GetValue(nameof(Ok_Winding), Ok_Winding.GetType());
                        break;
                    case nameof(OK_TemperatureClass):
                        OK_TemperatureClass = (ValidationResult)info.GetValue(nameof(OK_TemperatureClass), OK_TemperatureClass.GetType());
                        break;
                    // Like every case here, this one must match the key written in GetObjectData,
                    // including the capital "OK_" prefix that differs from the "Ok_" fields above.
                    case nameof(OK_SpeedRange):
                        OK_SpeedRange = (ValidationResult)info.GetValue(nameof(OK_SpeedRange), OK_SpeedRange.GetType());
                        break;
                    case nameof(OK_InverterMounting):
                        OK_InverterMounting = (ValidationResult)info.GetValue(nameof(OK_InverterMounting), OK_InverterMounting.GetType());
                        break;
                    case nameof(OK_InertiaClass):
                        OK_InertiaClass = (ValidationResult)info.GetValue(nameof(OK_InertiaClass), OK_InertiaClass.GetType());
                        break;
                    case nameof(OK_RatedSpeed):
                        OK_RatedSpeed = (ValidationResult)info.GetValue(nameof(OK_RatedSpeed), OK_RatedSpeed.GetType());
                        break;
                    case nameof(OK_DaisyChainSupply):
                        OK_DaisyChainSupply = (ValidationResult)info.GetValue(nameof(OK_DaisyChainSupply), OK_DaisyChainSupply.GetType());
                        break;
                    case nameof(OK_PulseFrequency):
                        OK_PulseFrequency = (ValidationResult)info.GetValue(nameof(OK_PulseFrequency), OK_PulseFrequency.GetType());
                        break;
                    case nameof(OK_ControlMode):
                        OK_ControlMode = (ValidationResult)info.GetValue(nameof(OK_ControlMode), OK_ControlMode.GetType());
                        break;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorDimensioningStatusDimensioningSpecs"/> class.
        /// </summary>
        /// <param name="validationResult">The validation result.</param>
        public MotorDimensioningStatusDimensioningSpecs(
            ValidationResult validationResult)
        {
            // Gives every check the same result, including the four drive-system checks. This is
            // useful for building a status that is uniformly Ok, failed or NotRelevant.
            Ok_BrakeRequired = validationResult;
            Ok_EfficiencyClass = validationResult;
            Ok_Frequency = validationResult;
            Ok_NumberOfPoles = validationResult;
            Ok_OptimizedFor = validationResult;
            Ok_CoolingMethod = validationResult;
            Ok_Winding = validationResult;
            OK_TemperatureClass = validationResult;
            OK_SpeedRange = validationResult;
            OK_InverterMounting = validationResult;
            OK_DaisyChainSupply = validationResult;
            OK_PulseFrequency = validationResult;
            OK_InertiaClass = validationResult;
            OK_RatedSpeed = validationResult;
            OK_ControlMode = validationResult;
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
        /// <exception cref="System.ArgumentNullException">serialization info is null</exception>
        public void GetObjectData(
            SerializationInfo info, 
            StreamingContext context)
        {
            // A null info is rejected before any value is written, so a failed call leaves nothing
            // half-filled.
            if (info == null)
            {
                throw new System.ArgumentNullException("info", "serialization info is null");
            }

            // The keys are string literals, while the reading constructor matches on nameof. Both
            // must change together if a property is renamed, or the value is silently skipped when
            // read back.
            info.AddValue("Ok_BrakeRequired", Ok_BrakeRequired, Ok_BrakeRequired.GetType());
            info.AddValue("Ok_EfficiencyClass", Ok_EfficiencyClass, Ok_EfficiencyClass.GetType());
            info.AddValue("Ok_Frequency", Ok_Frequency, Ok_Frequency.GetType());
            info.AddValue("Ok_NumberOfPoles", Ok_NumberOfPoles, Ok_NumberOfPoles.GetType());
            info.AddValue("Ok_OptimizedFor", Ok_OptimizedFor, Ok_OptimizedFor.GetType());
            info.AddValue("Ok_CoolingMethod", Ok_CoolingMethod, Ok_CoolingMethod.GetType());
            info.AddValue("Ok_Winding", Ok_Winding, Ok_Winding.GetType());
            info.AddValue("OK_TemperatureClass", OK_TemperatureClass, OK_TemperatureClass.GetType());
            info.AddValue("OK_SpeedRange", OK_SpeedRange, OK_SpeedRange.GetType());
            info.AddValue("OK_InverterMounting", OK_InverterMounting, OK_InverterMounting.GetType());
            info.AddValue("OK_DaisyChainSupply", OK_DaisyChainSupply, OK_DaisyChainSupply.GetType());
            info.AddValue("OK_PulseFrequency", OK_PulseFrequency, OK_PulseFrequency.GetType());
            info.AddValue("OK_InertiaClass", OK_InertiaClass, OK_InertiaClass.GetType());
            info.AddValue("OK_RatedSpeed", OK_RatedSpeed, OK_RatedSpeed.GetType());
            info.AddValue("OK_ControlMode", OK_ControlMode, OK_ControlMode.GetType());
        }

        public override bool Equals(object obj)
        {
            // Returns early on the same reference. Two nulls never reach the field comparison.
            if (ReferenceEquals(this, obj)) return true;
            if (obj is null) return false;
            // Requires the exact runtime type, so an instance of a derived class never equals a
            // base instance, even with identical results. This keeps Equals symmetric.
            if (typeof(MotorDimensioningStatusDimensioningSpecs) != obj.GetType()) return false;

            var other = (MotorDimensioningStatusDimensioningSpecs)obj;

            // The fields are compared one by one and the method stops at the first difference. The
            // order does not affect the result, but all fifteen must be listed for equal objects
            // to agree with GetHashCode.
            if (this.OK_DaisyChainSupply != other.OK_DaisyChainSupply) return false;
            if (this.OK_PulseFrequency != other.OK_PulseFrequency) return false;
            if (this.Ok_BrakeRequired != other.Ok_BrakeRequired) return false;
            if (this.Ok_EfficiencyClass != other.Ok_EfficiencyClass) return false;
            if (this.Ok_Frequency != other.Ok_Frequency) return false;
            if (this.Ok_NumberOfPoles != other.Ok_NumberOfPoles) return false;
            if (this.Ok_OptimizedFor != other.Ok_OptimizedFor) return false;
            if (this.Ok_CoolingMethod != other.Ok_CoolingMethod) return false;
            if (this.Ok_Winding != other.Ok_Winding) return false;
            if (this.OK_TemperatureClass != other.OK_TemperatureClass) return false;
            if (this.OK_SpeedRange != other.OK_SpeedRange) return false;
            if (this.OK_InverterMounting != other.OK_InverterMounting) return false;
            if (this.OK_InertiaClass != other.OK_InertiaClass) return false;
            if (this.OK_RatedSpeed != other.OK_RatedSpeed) return false;
            if (this.OK_ControlMode != other.OK_ControlMode) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Hashes exactly the fields that Equals compares. Leaving one out would still be
            // consistent but would create more collisions. Adding a field to the hash but not to
            // Equals would let equal objects hash differently.
            var hashCode = new System.HashCode();
            hashCode.Add(Ok_BrakeRequired);
            hashCode.Add(Ok_EfficiencyClass);
            hashCode.Add(Ok_Frequency);
            hashCode.Add(Ok_NumberOfPoles);
            hashCode.Add(Ok_OptimizedFor);
            hashCode.Add(Ok_CoolingMethod);
            hashCode.Add(Ok_Winding);
            hashCode.Add(OK_TemperatureClass);
            hashCode.Add(OK_SpeedRange);
            hashCode.Add(OK_InverterMounting);
            hashCode.Add(OK_DaisyChainSupply);
            hashCode.Add(OK_PulseFrequency);
            hashCode.Add(OK_InertiaClass);
            hashCode.Add(OK_RatedSpeed);
            hashCode.Add(OK_ControlMode);
            return hashCode.ToHashCode();
        }
    }
}
