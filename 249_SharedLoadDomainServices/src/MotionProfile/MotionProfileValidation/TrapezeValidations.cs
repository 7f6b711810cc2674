/*
 * Cross-checks pairs of trapezoid profile quantities among distance, duration, velocity and
 * acceleration. Every method builds a calculator with
 * MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule) and hands
 * ValidatorHelpers.SymmetricValidator the parameter being checked with its value, the reference
 * parameter with its value, a third derived parameter and two numeric limits. The verdict is
 * returned, and the computed range comes back through the out argument. Methods come in pairs that
 * swap which quantity is checked and which one is the reference.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion.Norms;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation
{
	internal static class TrapezeValidations
	{
		/// <summary>
		/// Checks duration with distance as the reference; the third quantity is speed, limited by
		/// 99999.99 and 9.999999999999999E-06, which the mirror method below passes in the reverse
		/// order.
		/// </summary>
		public static bool ValidateTrapezoidDurationAgainstDistance(double s, double tTot, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Time, tTot, MotionParameter.Distance, s, MotionParameter.Speed, 99999.99, 9.999999999999999E-06, out dynamicValidationRange);
		}

		public static bool ValidateTrapezoidDistanceAgainstDuration(double s, double tTot, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Distance, s, MotionParameter.Time, tTot, MotionParameter.Speed, 9.999999999999999E-06, 99999.99, out dynamicValidationRange);
		}

		/// <summary>
		/// Arguments are taken as (tTot, vMax) even though the name lists velocity first, here and
		/// in the mirror method, so a positional swap passes a duration as the speed. The third
		/// quantity is acceleration, limited by 0.00000002 and the acceleration maximum 999999.9.
		/// </summary>
		public static bool ValidateTrapezoidVelocityAgainstDuration(double tTot, double vMax, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Speed, vMax, MotionParameter.Time, tTot, MotionParameter.Acceleration, 0.00000002, 999999.9, out dynamicValidationRange);
		}

		public static bool ValidateTrapezoidDurationAgainstVelocity(double tTot, double vMax, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Time, tTot, MotionParameter.Speed, vMax, MotionParameter.Acceleration, 999999.9, 0.00000002, out dynamicValidationRange);
		}

		/// <summary>
		/// Acceleration against duration uses distance as the third quantity, with the distance
		/// bounds 0.00000001 and 9999.999 from MinMaxConstraintValidators.
		/// </summary>
		public static bool ValidateTrapezoidAccelerationAgainstDuration(double tTot, double aMax, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Acceleration, aMax, MotionParameter.Time, tTot, MotionParameter.Distance, 0.00000001, 9999.999, out dynamicValidationRange);
		}

		public static bool ValidateTrapezoidDurationAgainstAcceleration(double tTot, double aMax, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Time, tTot, MotionParameter.Acceleration, aMax, MotionParameter.Distance, 0.00000001, 9999.999, out dynamicValidationRange);
		}

		/// <summary>
		/// With distance as the reference, the third quantity is time, limited by 99999.99 and the
		/// duration minimum 0.0001; the acceleration pair below uses the same limits.
		/// </summary>
		public static bool ValidateTrapezoidVelocityAgainstDistance(double s, double vMax, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Speed, vMax, MotionParameter.Distance, s, MotionParameter.Time, 99999.99, 0.0001, out dynamicValidationRange);
		}

		public static bool ValidateTrapezoidDistanceAgainstVelocity(double s, double vMax, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Distance, s, MotionParameter.Speed, vMax, MotionParameter.Time, 0.0001, 99999.99, out dynamicValidationRange);
		}

		public static bool ValidateTrapezoidAccelerationAgainstDistance(double s, double aMax, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Acceleration, aMax, MotionParameter.Distance, s, MotionParameter.Time, 99999.99, 0.0001, out dynamicValidationRange);
		}

		public static bool ValidateTrapezoidDistanceAgainstAcceleration(double s, double aMax, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Distance, s, MotionParameter.Acceleration, aMax, MotionParameter.Time, 0.0001, 99999.99, out dynamicValidationRange);
		}

		/// <summary>
		/// Velocity and acceleration are related through distance, limited by 9999.999 and
		/// 0.00000001; the mirror method passes these two limits in the opposite order.
		/// </summary>
		public static bool ValidateTrapezoidAccelerationAgainstVelocity(double vMax, double aMax, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Acceleration, aMax, MotionParameter.Speed, vMax, MotionParameter.Distance, 9999.999, 0.00000001, out dynamicValidationRange);
		}

		public static bool ValidateTrapezoidVelocityAgainstAcceleration(double vMax, double aMax, out CalculationValidationProperty dynamicValidationRange)
		{
			return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule), MotionParameter.Speed, vMax, MotionParameter.Acceleration, aMax, MotionParameter.Distance, 0.00000001, 9999.999, out dynamicValidationRange);
		}
	}
}
