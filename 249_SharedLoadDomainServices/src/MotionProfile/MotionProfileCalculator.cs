/*
 * Extends the internal motion profile calculator with a parameterless Calculate that gets a
 * mechanical system result from its own held calculator and passes it to the base Calculate
 * overload. Clone rebuilds the calculator from the CloneSafe and CloneList results of the held
 * calculator and of the base-class data. Equality and hash code add the held mechanical calculator
 * to the base comparison.
 */
using Shared.Common.DomainModel;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.Interfaces;
using MechanicalSystemValidationResult = Shared.Load.DomainModel.MechanicalSystems.MechanicalSystemValidationResult;

namespace Shared.Load.DomainServices.MotionProfile
{
    /// <summary>
    /// Implementation of the <see cref="IMotionProfileCalculator"/> interface.
    /// </summary>
    public sealed class MotionProfileCalculator : InternalMotionProfileCalculator, IMotionProfileCalculator, IEquatable<MotionProfileCalculator>
    {
        private readonly IMechanicalSystemCalculator _mechanicalSystemCalculator;

        /// <summary>
        /// Constructor..
        /// </summary>
        public MotionProfileCalculator(
            IMechanicalSystemCalculator mechanicalSystemCalculator,
            Shared.Load.DomainModel.MotionProfile.MotionProfile profile,
            MechanicalSystemDefinition mechanicalSystemDefinition,
            List<ParameterValue> mechanicalSystemParameterValues,
            LoadDistribution loadDistribution)
            : base(profile, mechanicalSystemDefinition, mechanicalSystemParameterValues, loadDistribution)
        {
            _mechanicalSystemCalculator = mechanicalSystemCalculator;
        }

        /// <inheritdoc />
        public new MotionProfileValidationResult Calculate()
        {
            // The null-conditional call passes null to Calculate(result) when no mechanical
            // calculator was supplied. Because the method is declared with new, not override, it
            // runs only when called through a MotionProfileCalculator reference.
            var mechanicalSystemValidationResult = _mechanicalSystemCalculator?.Calculate();

            return Calculate(mechanicalSystemValidationResult);
        }

        /// <inheritdoc />
        public IMotionProfileCalculator Clone()
        {
            // The parameter values list goes through CloneList, and every other argument goes
            // through CloneSafe.
            return new MotionProfileCalculator(
                _mechanicalSystemCalculator.CloneSafe(),
                Profile.CloneSafe(),
                MechanicalSystemDefinition.CloneSafe(),
                MechanicalSystemParameterValues.CloneList(),
                LoadDistribution.CloneSafe());
        }

        #region Equals & HashCode

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            return Equals(obj as MotionProfileCalculator);
        }

        /// <inheritdoc />
        public bool Equals(MotionProfileCalculator? other)
        {
            if (other is null)
                return false;

            // Base equality covers the profile and other state held by the base class, and the
            // mechanical calculator is compared only after that succeeds.
            if (!base.Equals(other))
                return false;

            if (!EqualityComparer<IMechanicalSystemCalculator>.Default.Equals(_mechanicalSystemCalculator, other._mechanicalSystemCalculator))
                return false;

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Combining the base hash with the held calculator mirrors Equals, which keeps equal
            // instances at equal hash codes.
            return HashCode.Combine(base.GetHashCode(), _mechanicalSystemCalculator);
        }

        #endregion
    }
}
