/*
 * Range checks for single motion-profile inputs: each method compares one value against two fixed
 * inclusive bounds through the imported Double comparison helpers rather than raw operators.
 * Distance, duration, velocity, acceleration, jerk and rounding time need a small positive
 * minimum, so zero fails for them. The additional-value checks return true for NaN before any
 * comparison is made. RoundingValidations runs ValidateJerk and ValidateRoundingTime first and
 * then narrows their upper limit from the motion dynamics.
 */
using Siemens.Sizer.Significance.Compare;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation
{
	internal static class MinMaxConstraintValidators
	{
		public static bool ValidateDistance(double distance)
		{
			return Double.IsGreaterOrEqual(distance, 0.00000001) && Double.IsLowerOrEqual(distance, 9999.999);
		}

		public static bool ValidateDuration(double duration)
		{
			return Double.IsGreaterOrEqual(duration, 0.0001) && Double.IsLowerOrEqual(duration, 99999.99);
		}

		public static bool ValidateVelocity(double velocity)
		{
			return Double.IsLowerOrEqual(velocity, 99999.99) && Double.IsGreaterOrEqual(velocity, 0.000001);
		}

		/// <summary>
		/// Same upper bound as ValidateVelocity, but the lower bound is 0, so a speed of exactly 0
		/// passes here and fails ValidateVelocity.
		/// </summary>
		public static bool ValidateVelocityStepwise(double velocity)
		{
			return Double.IsLowerOrEqual(velocity, 99999.99) && Double.IsGreaterOrEqual(velocity, 0);
		}

		public static bool ValidateAcceleration(double acceleration)
		{
			return Double.IsLowerOrEqual(acceleration, 999999.9) && Double.IsGreaterOrEqual(acceleration, 0.0001);
		}

		public static bool ValidateJerk(double jerk)
		{
			return Double.IsLowerOrEqual(jerk, 9999999) && Double.IsGreaterOrEqual(jerk, 0.000001);
		}

		internal static bool ValidateRoundingTime(double roundingTime)
		{
			return Double.IsLowerOrEqual(roundingTime, 99999.99) && Double.IsGreaterOrEqual(roundingTime, 0.00001);
		}

		/// <summary>
		/// Takes the whole movement and reads PauseTime.Value; a pause of exactly 0 is allowed,
		/// unlike the motion quantities above.
		/// </summary>
		public static bool ValidatePauseTime(Shared.Load.DomainModel.MotionProfile.MotionProfileMovement movement)
		{
			return Double.IsGreaterOrEqual(movement.PauseTime.Value, 0) && Double.IsLowerOrEqual(movement.PauseTime.Value, 99999.99);
		}

		/// <summary>
		/// NaN returns true before any comparison; otherwise torque may be negative, e.g. -500
		/// passes and -1000000 fails the -999999.9 to 999999.9 range.
		/// </summary>
		public static bool ValidateAdditionalTorque(double additionalTorque)
		{
			if (double.IsNaN(additionalTorque))
			{
				return true;
			}
			return Double.IsGreaterOrEqual(additionalTorque, -999999.9) && Double.IsLowerOrEqual(additionalTorque, 999999.9);
		}

		public static bool ValidateAdditionalMass(double additionalMass)
		{
			if (double.IsNaN(additionalMass))
			{
				return true;
			}
			return Double.IsGreaterOrEqual(additionalMass, 0) && Double.IsLowerOrEqual(additionalMass, 999999.9);
		}

		public static bool ValidatePolarDistance(double polarDistance)
		{
			if (double.IsNaN(polarDistance))
			{
				return true;
			}
			return Double.IsGreaterOrEqual(polarDistance, 0) && Double.IsLowerOrEqual(polarDistance, 99.99);
		}

		/// <summary>
		/// Both ends are inclusive, so 0 and 360 pass while 360.5 fails; NaN passes as in the other
		/// additional-value checks.
		/// </summary>
		public static bool ValidatePolarAngle(double polarAngle)
		{
			if (double.IsNaN(polarAngle))
			{
				return true;
			}
			return Double.IsGreaterOrEqual(polarAngle, 0) && Double.IsLowerOrEqual(polarAngle, 360);
		}

		public static bool ValidateAdditionalInertia(double additionalInertia)
		{
			if (double.IsNaN(additionalInertia))
			{
				return true;
			}
			return Double.IsGreaterOrEqual(additionalInertia, 0) && Double.IsLowerOrEqual(additionalInertia, 999999.9);
		}

		/// <summary>
		/// Accepts -90 to 90 inclusive, e.g. -45 passes and 91 fails; NaN passes.
		/// </summary>
		public static bool ValidateAdditionalAngle(double additionalAngle)
		{
			if (double.IsNaN(additionalAngle))
			{
				return true;
			}
			return Double.IsGreaterOrEqual(additionalAngle, -90) && Double.IsLowerOrEqual(additionalAngle, 90);
		}

		public static bool ValidateAdditionalForce(double additionalForce)
		{
			if (double.IsNaN(additionalForce))
			{
				return true;
			}
			return Double.IsGreaterOrEqual(additionalForce, -999999.9) && Double.IsLowerOrEqual(additionalForce, 999999.9);
		}
	}
}
