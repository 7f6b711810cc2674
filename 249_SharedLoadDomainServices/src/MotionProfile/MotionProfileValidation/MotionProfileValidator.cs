/*
 * Public entry point for motion-profile checks: it keeps no state and forwards almost every call
 * to the static BaseValidations and RoundingValidations classes, returning their results
 * unchanged. Triangle detection is done here by comparing the profile type from BaseValidations
 * with ProfileType.Triangle. IsValidProperty checks a value against the bounds stored on the
 * property itself. The rounding methods write IsValid and MaxValue onto the movement's Jerk or
 * RoundingTime, so IsValidProperty sees the narrowed limits only after they have run.
 */
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Load.DomainModel.MotionProfile;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation
{
	public class MotionProfileValidator : IMotionProfileValidator
	{
		public bool IsDistanceAccelerationCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsDistanceAccelerationCombinationValid(movement);
		}

		public bool IsDistanceAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsDistanceAccelerationDecelerationCombinationValid(movement);
		}

		public bool IsDistanceVelocityAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsDistanceVelocityAccelerationDecelerationCombinationValid(movement);
		}

		public bool IsDistanceVelocityCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsDistanceVelocityCombinationValid(movement);
		}

		public bool IsDurationAccelerationCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsDurationAccelerationCombinationValid(movement);
		}

		public bool IsDurationAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsDurationAccelerationDecelerationCombinationValid(movement);
		}

		public bool IsDurationDistanceAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsDurationDistanceAccelerationDecelerationCombinationValid(movement);
		}

		public bool IsStepwiseMovement(MotionProfileMovement movement)
		{
			return BaseValidations.IsStepwiseMovement(movement);
		}

		public bool IsDurationDistanceCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsDurationDistanceCombinationValid(movement);
		}

		public bool IsDurationDistanceVelocityCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsDurationDistanceVelocityCombinationValid(movement);
		}

		public bool IsDurationVelocityAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsDurationVelocityAccelerationDecelerationCombinationValid(movement);
		}

		/// <summary>
		/// previousSpeed defaults to null and is passed through as is, so callers without a
		/// preceding movement can omit it.
		/// </summary>
		public bool IsDurationVelocityCombinationValid(MotionProfileMovement movement, double? previousSpeed = null)
		{
			return BaseValidations.IsDurationVelocityCombinationValid(movement, previousSpeed);
		}

		public bool IsEmptyColumn(MotionProfileMovement movement)
		{
			return BaseValidations.IsEmptyColumn(movement);
		}

		/// <summary>
		/// Updates movement.Jerk.IsValid and its MaxValue as a side effect before returning the
		/// same flag.
		/// </summary>
		public bool IsLinearByJerkValid(MotionProfileMovement movement, MotionDynamics motionDynamics)
		{
			return RoundingValidations.ValidateLinearByJerk(movement, motionDynamics);
		}

		public bool IsLinearByRoundingTimeValid(MotionProfileMovement movement, MotionDynamics motionDynamics)
		{
			return RoundingValidations.ValidateLinearByRoundingTime(movement, motionDynamics);
		}

		public bool IsTrapezoidMovement(MotionProfileMovement movement)
		{
			return BaseValidations.IsTrapezoidMovement(movement);
		}

		public bool IsTriangleMovement(MotionProfileMovement movement)
		{
			// True only when the profile type is exactly Triangle; any other type, trapezoid
			// included, gives false.
			return BaseValidations.GetProfileType(movement) == ProfileType.Triangle;
		}

		public bool IsValidPauseTimeCombination(MotionProfileMovement movement, MotionProfileMovement previousMovement)
		{
			// The movement's own IsValid flag is read at call time and passed separately, so its
			// value before this call affects the result.
			return BaseValidations.IsValidPauseTimeCombination(movement, movement.IsValid, previousMovement);
		}

		public bool IsVelocityAccelerationCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsVelocityAccelerationCombinationValid(movement);
		}

		public bool IsVelocityAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
		{
			return BaseValidations.IsVelocityAccelerationDecelerationCombinationValid(movement);
		}

		/// <summary>
		/// Returns nothing, so the caller gets no result from it through this method.
		/// </summary>
		public void MinMaxValidationIfNotValidPinCombination(MotionProfileMovement movement)
		{
			BaseValidations.MinMaxValidationIfNotValidPinCombination(movement);
		}

		public bool AdditionalValuesMinMaxValidation(MotionProfileMovement movement)
		{
			return BaseValidations.AdditionalValuesMinMaxValidation(movement);
		}

		public bool IsValidProperty(PinableDouble property)
		{
			// Inclusive check against the property's own ValidationProperty bounds; for Jerk with
			// an acceleration of 2 the rounding step sets MaxValue to 200000, so 150000 passes and
			// 300000 fails, given the property's MinValue allows it.
			return Double.IsGreaterOrEqual(property.Value, property.ValidationProperty.MinValue) && Double.IsLowerOrEqual(property.Value, property.ValidationProperty.MaxValue);
		}
	}
}
