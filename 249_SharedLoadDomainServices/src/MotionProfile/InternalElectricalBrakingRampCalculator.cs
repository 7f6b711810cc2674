/*
 * Turns electrical braking ramp settings, together with mechanical-system and motion-profile
 * results, into a braking ramp validation result. Calculate packs everything into an
 * ElectricalBrakeCalculationInput and runs the static ElectricalBrakeCalculator.
 * CreateServiceResult then starts from clones of the ramp's quantities and overwrites their values
 * with computed ones. Additional loads are read from the movement whose index the calculation
 * reports, or else from the ramp data, and unedited loads become NaN. The five inputs are fixed at
 * construction and shared with derived classes through protected getters. Clone, Equals and
 * GetHashCode all cover the same five values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;

namespace Shared.Load.DomainServices.MotionProfile
{
    public class InternalElectricalBrakingRampCalculator: EqualityComparerBase<InternalElectricalBrakingRampCalculator>, IEquatable<InternalElectricalBrakingRampCalculator>, ICloneable<InternalElectricalBrakingRampCalculator>
    {
        protected ElectricalBrakingRampData BrakingRampData { get; }
        protected MechanicalSystemDefinition MechanicalSystemDefinition { get; }
        protected Dictionary<string, string> MechanicalSelectorData { get; }
        protected Transmission Transmission { get; }
        protected LoadDistribution LoadDistribution { get; }

        public InternalElectricalBrakingRampCalculator(ElectricalBrakingRampData brakingRampData, MechanicalSystemDefinition mechanicalSystemDefinition, Dictionary<string, string> mechanicalSelectorData, Transmission transmission, LoadDistribution loadDistribution)
        {
            BrakingRampData = brakingRampData;
            MechanicalSystemDefinition = mechanicalSystemDefinition;
            MechanicalSelectorData = mechanicalSelectorData;
            Transmission = transmission;
            LoadDistribution = loadDistribution;
        }

        /// <summary>
        /// Either validation result may be null; each then contributes a null parameter list or
        /// profile to the input instead of throwing.
        /// </summary>
        public ElectricalBrakingRampValidationResult Calculate(MechanicalSystemValidationResult mechanicalSystemValidationResult, MotionProfileValidationResult motionProfileValidationResult)
        {
            if(BrakingRampData == null || !BrakingRampData.ElectricalBrakingEnabled)
                return null;

            var input = new ElectricalBrakeCalculationInput(BrakingRampData, mechanicalSystemValidationResult?.Parameters?.ToList(), MechanicalSelectorData, MechanicalSystemDefinition, motionProfileValidationResult?.Profile, Transmission, LoadDistribution);
            var calculationResults = ElectricalBrakeCalculator.CalculateBrakingRamp(input);

            // The profile is passed along so the result can take additional loads from the
            // specific movement the brake calculation picked.
            return CreateServiceResult(motionProfileValidationResult?.Profile, calculationResults);
        }

        private ElectricalBrakingRampValidationResult CreateServiceResult(DomainModel.MotionProfile.MotionProfile motionProfile, ElectricalBrakeCalculationResults calculationResults)
        {
            // Each quantity is cloned so that writing .Value below never alters BrakingRampData.
            // When calculationResults is null, the result carries only these clones with the
            // ramp's own values, and the rpm, angle, energy and power fields stay unset.
            var result = new ElectricalBrakingRampValidationResult
            {
                IsBackward = BrakingRampData.IsBackward.Clone(),
                MaximumDeceleration = BrakingRampData.MaximumDeceleration.Clone(),
                DurationOfDeceleration = BrakingRampData.DurationOfDeceleration.Clone(),
                DistanceOfDeceleration = BrakingRampData.DistanceOfDeceleration.Clone(),
                LinearVelocity = BrakingRampData.MaxVelocity.Clone(),

                AdditionalAngleOfInclination = BrakingRampData.AdditionalAngleOfInclination.Clone(),
                AdditionalForce = BrakingRampData.AdditionalForce.Clone(),
                AdditionalMomentOfInertia = BrakingRampData.AdditionalMomentOfInertia.Clone(),
                AdditionalTorque = BrakingRampData.AdditionalTorque.Clone(),
                AdditionalMass = BrakingRampData.AdditionalMass.Clone(),
            };

            if (calculationResults != null)
            {
                result.IsBackward.Value = calculationResults.IsBackward;
                result.MaximumDeceleration.Value = calculationResults.MaximumDeceleration;
                result.DurationOfDeceleration.Value = calculationResults.DurationOfDeceleration;
                result.DistanceOfDeceleration.Value = calculationResults.DistanceOfDeceleration;
                result.LinearVelocity.Value = calculationResults.MaxVelocity;
                result.MaximumDecelerationRpm = calculationResults.MaximumDecelerationSpeed;
                result.ResultingAngle = calculationResults.ResultingAngle;

                // For example, if MovementIndex is 2, the movement with Index 2 is used. If no
                // movement matches or the profile is null, the else branch falls back to the ramp
                // data.
                var movement = motionProfile?.Movements?.FirstOrDefault(x => x.Index == calculationResults.MovementIndex);

                if(movement != null)
                {
                    // A load counts only when it was edited. Otherwise NaN marks it as not set,
                    // even if the stored value is nonzero.
                    result.AdditionalMass.Value = movement.AdditionalMass.IsEdited ? movement.AdditionalMass.Value : double.NaN;
                    result.AdditionalAngleOfInclination.Value = movement.AdditionalAngle.IsEdited ? movement.AdditionalAngle.Value : double.NaN;
                    result.AdditionalMomentOfInertia.Value = movement.AdditionalInertia.IsEdited ? movement.AdditionalInertia.Value : double.NaN;
                    result.AdditionalForce.Value = movement.AdditionalForce.IsEdited ? movement.AdditionalForce.Value : double.NaN;
                    result.AdditionalTorque.Value = movement.AdditionalTorque.IsEdited ? movement.AdditionalTorque.Value : double.NaN;
                }
                else
                {
                    result.AdditionalMass.Value = BrakingRampData.AdditionalMass.IsEdited ? BrakingRampData.AdditionalMass.Value : double.NaN;
                    result.AdditionalAngleOfInclination.Value = BrakingRampData.AdditionalAngleOfInclination.IsEdited ? BrakingRampData.AdditionalAngleOfInclination.Value : double.NaN;
                    result.AdditionalForce.Value = BrakingRampData.AdditionalForce.IsEdited ? BrakingRampData.AdditionalForce.Value : double.NaN;
                    result.AdditionalMomentOfInertia.Value = BrakingRampData.AdditionalMomentOfInertia.IsEdited ? BrakingRampData.AdditionalMomentOfInertia.Value : double.NaN;
                    result.AdditionalTorque.Value = BrakingRampData.AdditionalTorque.IsEdited ? BrakingRampData.AdditionalTorque.Value : double.NaN;
                }

                // These fields are absent from the initializer, so they are filled only when
                // calculation results exist.
                result.IsAntiSlipAccelerationLimitExceeded = calculationResults.IsAntiSlipAccelerationLimitExceeded;
                result.Energy = calculationResults.Energy;
                result.Power = calculationResults.Power;
                result.BrakingEffect = calculationResults.BrakingEffect;
                result.MaximumRpm = calculationResults.MaximumSpeed;
            }

            return result;
        }

        /// <summary>
        /// Returns a new calculator over cloned inputs. The selector dictionary is rebuilt entry by
        /// entry, so later changes to the clone's dictionary do not reach the original.
        /// </summary>
        public InternalElectricalBrakingRampCalculator Clone()
        {
            return new InternalElectricalBrakingRampCalculator(BrakingRampData.CloneSafe(), MechanicalSystemDefinition.CloneSafe(), MechanicalSelectorData.CloneDictionary(k => k, v => v)?.ToDictionary(), Transmission.CloneSafe(), LoadDistribution.CloneSafe());
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as InternalElectricalBrakingRampCalculator);
        }

        /// <summary>
        /// The static object.Equals treats two null members as equal. The selector dictionaries are
        /// compared through DictionariesEqual rather than by reference.
        /// </summary>
        public bool Equals(InternalElectricalBrakingRampCalculator other)
        {
            return other != null &&
                   Equals(BrakingRampData, other.BrakingRampData) &&
                   Equals(MechanicalSystemDefinition, other.MechanicalSystemDefinition) &&
                   MechanicalSelectorData.DictionariesEqual(other.MechanicalSelectorData) &&
                   Equals(Transmission, other.Transmission) &&
                   Equals(LoadDistribution, other.LoadDistribution);
        }

        public override int GetHashCode()
        {
            // The dictionary enters the hash through GetEnumerableHashCode instead of its
            // reference hash, so it matches the non-reference comparison in Equals.
            return HashCode.Combine(BrakingRampData, MechanicalSystemDefinition, MechanicalSelectorData.GetEnumerableHashCode(), Transmission, LoadDistribution);
        }
    }
}
