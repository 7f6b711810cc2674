/*
 * Checks the rounding of a linear movement, by jerk or by rounding time: each method runs the
 * fixed range check, then derives a tighter upper limit from the MotionDynamics, stores it in
 * ValidationProperty.MaxValue and writes the combined result to IsValid.
 */
using System.Linq;
using Shared.Load.DomainModel.MotionProfile;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation
{
	internal static class RoundingValidations
	{
		public static bool ValidateLinearByJerk(MotionProfileMovement movement, MotionDynamics motionDynamics)
		{
			movement.Jerk.IsValid = MinMaxConstraintValidators.ValidateJerk(movement.Jerk.Value);
			double accel = motionDynamics.Acceleration.Value;
			bool validAccel = !double.IsNaN(accel) && Double.IsGreater(accel, 0);
			// The limit is acceleration divided by 0.00001, capped at 9999999: an acceleration of
			// 2 gives 200000, while 200 gives 20000000 and is capped; NaN or non-positive
			// acceleration falls back to 9999999.
			movement.Jerk.ValidationProperty.MaxValue = System.Math.Min(validAccel ? (accel) / 0.00001 : 9999999, 9999999);
			movement.Jerk.IsValid = movement.Jerk.IsValid && Double.IsLowerOrEqual(movement.Jerk.Value, movement.Jerk.ValidationProperty.MaxValue);
			return movement.Jerk.IsValid;
		}

		public static bool ValidateLinearByRoundingTime(MotionProfileMovement movement, MotionDynamics motionDynamics)
		{
			movement.RoundingTime.IsValid = MinMaxConstraintValidators.ValidateRoundingTime(movement.RoundingTime.Value);
			// Stepwise movements use half of the dynamics time; for example a time of 0.4 allows
			// at most 0.2.
			double roundingTime = movement.Stepwise.Value ? motionDynamics.Time / 2 : GetMaximumRoundingTime(motionDynamics);
			movement.RoundingTime.ValidationProperty.MaxValue = System.Math.Min(99999.99, roundingTime);
			movement.RoundingTime.ValidationProperty.MinValue = 0.00001;
			movement.RoundingTime.IsValid = movement.RoundingTime.IsValid && Double.IsLowerOrEqual(movement.RoundingTime.Value, movement.RoundingTime.ValidationProperty.MaxValue);
			return movement.RoundingTime.IsValid;
		}

		private static double GetMaximumRoundingTime(MotionDynamics motionDynamics)
		{
			// Takes half the width of the first and of the last acceleration range and keeps the
			// larger; with no ranges both become 0, so every rounding time fails. The cast throws
			// if the function is not a RangedFunction.
			double lowerRange = ((RangedFunction)motionDynamics.Acceleration.Function).Ranges.FirstOrDefault()?.DefinedRangeX.Width / 2 ?? 0;
			double upperRange = ((RangedFunction)motionDynamics.Acceleration.Function).Ranges.LastOrDefault()?.DefinedRangeX.Width / 2 ?? 0;
			return System.Math.Max(lowerRange, upperRange);
		}
	}
}
