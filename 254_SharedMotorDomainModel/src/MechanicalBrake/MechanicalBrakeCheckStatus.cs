/*
 * Records which parts of a mechanical brake check passed, as six separate ValidationResult values,
 * along with two flags: whether the brake suitability check ran and whether the torque is
 * sinusoidal. Callers can set the six results one by one or use the shorter constructors, which
 * chain down to the full one and give every check the same result. Ok_Applicability folds the six
 * results into one summary each time it is read, so it is never stored or serialized. Equality,
 * hashing, cloning and ISerializable all cover the same eight stored values, and the serialization
 * keys are the property names.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;
using System;

namespace Shared.Motor.DomainModel.MechanicalBrake
{
    [Serializable]
    public class MechanicalBrakeCheckStatus : System.Runtime.Serialization.ISerializable, ICloneable<MechanicalBrakeCheckStatus>, IEquatable<MechanicalBrakeCheckStatus>
    {
        /// <summary>
        /// Kept apart from the six results, so a status can report that the suitability check ran
        /// whatever the individual checks returned.
        /// </summary>
        public bool BrakeSuitabilityPerformed { get; }

        public ValidationResult Ok_BrakingTorqueAtGearboxOutput { get; }

        public ValidationResult Ok_BrakingEnergy { get; }

        public ValidationResult Ok_RotorSpeedAtBrakeDelay { get; }

        public ValidationResult Ok_RotorSpeedAtBrakeActivation { get; }

        public ValidationResult Ok_GravitationalTorque { get; }

        public ValidationResult Ok_DecelerationOfPayload { get; }

        public bool IsTorqueSinusoidal { get; }

        /// <summary>
        /// Marks every check Irrelevant and sets both flags false, so an empty status reports
        /// nothing as passed or failed.
        /// </summary>
        public MechanicalBrakeCheckStatus() : this(ValidationResult.Irrelevant, false, false)
        { }

        /// <summary>
        /// Copies one result into all six checks. For example, passing a single result gives six
        /// identical entries, and Ok_Applicability then summarizes six equal values.
        /// </summary>
        public MechanicalBrakeCheckStatus(ValidationResult validationResult, bool brakeSuitabilityPerformed, bool isTorqueSinusoidal) :
            this(validationResult, validationResult, validationResult, validationResult, validationResult, validationResult, brakeSuitabilityPerformed, isTorqueSinusoidal)
        { }

        public MechanicalBrakeCheckStatus(ValidationResult okBrakingTorqueAtGearboxOutput,
                                          ValidationResult okBrakingEnergy,
                                          ValidationResult okRotorSpeedAtBrakeDelay,
                                          ValidationResult okRotorSpeedAtBrakeActivation,
                                          ValidationResult okGravitationalTorque,
                                          ValidationResult okDecelerationOfPayload, 
                                          bool brakeSuitabilityPerformed,
                                          bool isTorqueSinusoidal)
        {
            BrakeSuitabilityPerformed = brakeSuitabilityPerformed;
            Ok_BrakingTorqueAtGearboxOutput = okBrakingTorqueAtGearboxOutput;
            Ok_BrakingEnergy = okBrakingEnergy;
            Ok_RotorSpeedAtBrakeDelay = okRotorSpeedAtBrakeDelay;
            Ok_RotorSpeedAtBrakeActivation = okRotorSpeedAtBrakeActivation;
            Ok_GravitationalTorque = okGravitationalTorque;
            Ok_DecelerationOfPayload = okDecelerationOfPayload;
            IsTorqueSinusoidal = isTorqueSinusoidal;
        }

        /// <summary>
        /// Built fresh on every read from a new list of the six results, in a fixed order, and
        /// passed to SumStateCalculator.GetSumState. The two bool flags take no part in it. Because
        /// it is computed, it is left out of Equals, GetHashCode and serialization.
        /// </summary>
        public ValidationResult Ok_Applicability => SumStateCalculator.GetSumState(new List<ValidationResult> { Ok_BrakingTorqueAtGearboxOutput, Ok_BrakingEnergy, Ok_RotorSpeedAtBrakeDelay, Ok_RotorSpeedAtBrakeActivation, Ok_GravitationalTorque, Ok_DecelerationOfPayload });

        /// <summary>
        /// Passes all eight stored values to the full constructor in its parameter order, in which
        /// the two flags come last.
        /// </summary>
        public MechanicalBrakeCheckStatus Clone()
        {
            return new MechanicalBrakeCheckStatus(Ok_BrakingTorqueAtGearboxOutput,
                                                  Ok_BrakingEnergy,
                                                  Ok_RotorSpeedAtBrakeDelay,
                                                  Ok_RotorSpeedAtBrakeActivation,
                                                  Ok_GravitationalTorque,
                                                  Ok_DecelerationOfPayload,
                                                  BrakeSuitabilityPerformed,
                                                  IsTorqueSinusoidal);
        }

        /// <summary>
        /// Compares the two flags and all six results pairwise with ==. Ok_Applicability is not
        /// compared because it follows from the six results.
        /// </summary>
        public bool Equals(MechanicalBrakeCheckStatus other)
        {
            return other != null &&
                BrakeSuitabilityPerformed == other.BrakeSuitabilityPerformed &&
                Ok_BrakingTorqueAtGearboxOutput == other.Ok_BrakingTorqueAtGearboxOutput &&
                Ok_BrakingEnergy == other.Ok_BrakingEnergy &&
                Ok_RotorSpeedAtBrakeDelay == other.Ok_RotorSpeedAtBrakeDelay &&
                Ok_RotorSpeedAtBrakeActivation == other.Ok_RotorSpeedAtBrakeActivation &&
                Ok_GravitationalTorque == other.Ok_GravitationalTorque &&
                Ok_DecelerationOfPayload == other.Ok_DecelerationOfPayload &&
                IsTorqueSinusoidal == other.IsTorqueSinusoidal;
        }

        public override bool Equals(object obj) => Equals(obj as MechanicalBrakeCheckStatus);

        /// <summary>
        /// Hashes the same eight values that Equals compares, so equal statuses give equal hashes.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(BrakeSuitabilityPerformed, 
                                                              Ok_BrakingTorqueAtGearboxOutput,
                                                              Ok_BrakingEnergy,
                                                              Ok_RotorSpeedAtBrakeDelay,
                                                              Ok_RotorSpeedAtBrakeActivation,
                                                              Ok_GravitationalTorque,
                                                              Ok_DecelerationOfPayload,
                                                              IsTorqueSinusoidal);

        /// <summary>
        /// A null info throws ArgumentNullException before anything is written. Each of the eight
        /// values is then stored under its property name with its runtime type.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info), "serialization info is null");
            }

            info.AddValue(nameof(BrakeSuitabilityPerformed), BrakeSuitabilityPerformed, BrakeSuitabilityPerformed.GetType());
            info.AddValue(nameof(Ok_BrakingTorqueAtGearboxOutput), Ok_BrakingTorqueAtGearboxOutput, Ok_BrakingTorqueAtGearboxOutput.GetType());
            info.AddValue(nameof(Ok_BrakingEnergy), Ok_BrakingEnergy, Ok_BrakingEnergy.GetType());
            info.AddValue(nameof(Ok_RotorSpeedAtBrakeDelay), Ok_RotorSpeedAtBrakeDelay, Ok_RotorSpeedAtBrakeDelay.GetType());
            info.AddValue(nameof(Ok_RotorSpeedAtBrakeActivation), Ok_RotorSpeedAtBrakeActivation, Ok_RotorSpeedAtBrakeActivation.GetType());
            info.AddValue(nameof(Ok_GravitationalTorque), Ok_GravitationalTorque, Ok_GravitationalTorque.GetType());
            info.AddValue(nameof(Ok_DecelerationOfPayload), Ok_DecelerationOfPayload, Ok_DecelerationOfPayload.GetType());
            info.AddValue(nameof(IsTorqueSinusoidal), IsTorqueSinusoidal, IsTorqueSinusoidal.GetType());

        }
        /// <summary>
        /// Reads entries in the order the stream holds them and assigns each one whose name matches
        /// a property. Unknown names are ignored, and a property missing from the stream keeps its
        /// default, which is false for the two flags.
        /// </summary>
        public MechanicalBrakeCheckStatus(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            var serInfoEnum = info.GetEnumerator();
            while (serInfoEnum.MoveNext())
            {
                switch (serInfoEnum.Current.Name)
                {
                    case nameof(BrakeSuitabilityPerformed):
                        BrakeSuitabilityPerformed = (bool)info.GetValue(nameof(BrakeSuitabilityPerformed), BrakeSuitabilityPerformed.GetType());
                        break;
                    case nameof(Ok_BrakingTorqueAtGearboxOutput):
                        Ok_BrakingTorqueAtGearboxOutput = (ValidationResult)info.GetValue(nameof(Ok_BrakingTorqueAtGearboxOutput), Ok_BrakingTorqueAtGearboxOutput.GetType());
                        break;
                    case nameof(Ok_BrakingEnergy):
                        Ok_BrakingEnergy = (ValidationResult)info.GetValue(nameof(Ok_BrakingEnergy), Ok_BrakingEnergy.GetType());
                        break;
                    case nameof(Ok_RotorSpeedAtBrakeDelay):
                        Ok_RotorSpeedAtBrakeDelay = (ValidationResult)info.GetValue(nameof(Ok_RotorSpeedAtBrakeDelay), Ok_RotorSpeedAtBrakeDelay.GetType());
                        break;
                    case nameof(Ok_RotorSpeedAtBrakeActivation):
                        Ok_RotorSpeedAtBrakeActivation = (ValidationResult)info.GetValue(nameof(Ok_RotorSpeedAtBrakeActivation), Ok_RotorSpeedAtBrakeActivation.GetType());
                        break;
                    case nameof(Ok_GravitationalTorque):
                        Ok_GravitationalTorque = (ValidationResult)info.GetValue(nameof(Ok_GravitationalTorque), Ok_GravitationalTorque.GetType());
                        break;
                    case nameof(Ok_DecelerationOfPayload):
                        Ok_DecelerationOfPayload = (ValidationResult)info.GetValue(nameof(Ok_DecelerationOfPayload), Ok_DecelerationOfPayload.GetType());
                        break;
                    case nameof(IsTorqueSinusoidal):
                        IsTorqueSinusoidal = (bool)info.GetValue(nameof(IsTorqueSinusoidal), IsTorqueSinusoidal.GetType());
                        break;
                }
            }

        }
    }
}
