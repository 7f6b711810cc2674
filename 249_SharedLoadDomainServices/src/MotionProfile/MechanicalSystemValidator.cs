/*
 * Runs three calculators in a fixed chain and bundles their results into one ValidationResults.
 * The mechanical system result comes first, the motion profile calculator receives it, and the
 * electrical braking ramp calculator receives both. It also sets a flag saying whether mechanics
 * and motion profile are both fully specified. Clone builds a new validator from the CloneSafe
 * results of the three calculators, and equality and hash code are based on those same three
 * calculators.
 */
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.Interfaces;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;
using ValidationResults = Shared.Load.DomainModel.ValidationResults;

namespace Shared.Load.DomainServices.MotionProfile
{
    /// <summary>
    /// Implementation of the <see cref="IMechanicalSystemValidator"/> interface providing methods to validate
    /// the created mechanical system and the motion profile.
    /// </summary>
    public sealed class MechanicalSystemValidator : IMechanicalSystemValidator, IEquatable<MechanicalSystemValidator>
    {
        private readonly IMechanicalSystemCalculator _mechanicalSystemCalculator;
        private readonly InternalMotionProfileCalculator _motionProfileCalculator;
        private readonly InternalElectricalBrakingRampCalculator _electricalBrakingRampCalculator;

        /// <summary>
        /// Constructor..
        /// </summary>
        public MechanicalSystemValidator(
            IMechanicalSystemCalculator mechanicalSystemCalculator,
            InternalMotionProfileCalculator motionProfileCalculator,
            InternalElectricalBrakingRampCalculator electricalBrakingRampCalculator)
        {
            _mechanicalSystemCalculator = mechanicalSystemCalculator;
            _motionProfileCalculator = motionProfileCalculator;
            _electricalBrakingRampCalculator = electricalBrakingRampCalculator;
        }

        public ValidationResults Validate()
        {
            var mechanicalSystemValidationResult = _mechanicalSystemCalculator.Calculate();
            // The order matters, because each later calculator takes the earlier results as input,
            // so the mechanical result has to exist before the profile and braking ramp can be
            // computed.
            var motionProfileValidationResult = _motionProfileCalculator.Calculate(mechanicalSystemValidationResult);
            var electricalBrakingRampValidationResult = _electricalBrakingRampCalculator
                .Calculate(mechanicalSystemValidationResult, motionProfileValidationResult);
            var areMotionProfileAndMechanicsSpecified = AreMotionProfileAndMechanicsSpecified(
                mechanicalSystemValidationResult,
                motionProfileValidationResult);

            return new ValidationResults
            {
                AreMotionProfileAndMechanicsSpecified = areMotionProfileAndMechanicsSpecified,
                MechanicalSystemValidationResult = mechanicalSystemValidationResult,
                MotionProfileValidationResult = motionProfileValidationResult,
                ElectricalBrakingRampValidationResult = electricalBrakingRampValidationResult,
            };
        }

        private static bool AreMotionProfileAndMechanicsSpecified(
            MechanicalSystemValidationResult mechanicalSystemValidationResult,
            MotionProfileValidationResult motionProfileValidationResult)
        {
            // A null mechanical result fails this property pattern and returns false. That is why
            // the second condition can read TransmissionConsistencyResult without a null check.
            // Both the parameter and the transmission consistency must be Ok.
            if (mechanicalSystemValidationResult is not { ParameterConsistencyResult: ValidationResult.Ok }
                || mechanicalSystemValidationResult.TransmissionConsistencyResult != ValidationResult.Ok)
            {
                return false;
            }

            // A null motion result or a null Profile fails the pattern, and so does an invalid
            // profile. Movements.Count must be greater than one: a valid profile with 1 movement
            // gives false, and one with 2 movements gives true.
            return motionProfileValidationResult is
            {
                ProfileIsValid: true,
                Profile.Movements.Count: > 1
            };
        }

        /// <inheritdoc />
        public IMechanicalSystemValidator Clone()
        {
            // The new validator holds the CloneSafe results of each calculator rather than the
            // current instances.
            return new MechanicalSystemValidator(
                _mechanicalSystemCalculator.CloneSafe(),
                _motionProfileCalculator.CloneSafe(),
                _electricalBrakingRampCalculator.CloneSafe());
        }

        #region Equals & HashCode

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            // The as cast yields null for any object that is not a MechanicalSystemValidator, and
            // the typed overload then returns false.
            return Equals(obj as MechanicalSystemValidator);
        }

        /// <inheritdoc />
        public bool Equals(MechanicalSystemValidator? other)
        {
            if (other is null)
                return false;

            // EqualityComparer.Default treats two null calculators as equal and a null against a
            // non-null one as unequal. Otherwise it defers to the calculator's own Equals.
            if (!EqualityComparer<IMechanicalSystemCalculator>.Default.Equals(_mechanicalSystemCalculator, other._mechanicalSystemCalculator))
                return false;

            if (!EqualityComparer<InternalMotionProfileCalculator>.Default.Equals(_motionProfileCalculator, other._motionProfileCalculator))
                return false;

            if (!EqualityComparer<InternalElectricalBrakingRampCalculator>.Default.Equals(_electricalBrakingRampCalculator, other._electricalBrakingRampCalculator))
                return false;

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // This hashes the same three fields that Equals compares, so validators that are equal
            // get the same hash code. Any field added to Equals must also be added here.
            return HashCode.Combine(_mechanicalSystemCalculator, _motionProfileCalculator, _electricalBrakingRampCalculator);
        }

        #endregion
    }
}
