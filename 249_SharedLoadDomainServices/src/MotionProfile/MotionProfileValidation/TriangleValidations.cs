using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion.Norms;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation
{
    /// <summary>
    /// This static class is used to validate Motion Profile inputs for combinations where
    /// area is triangle.
    /// </summary>
    internal static class TriangleValidations
    {
        #region Half Rule Linear

        /// <summary>
        /// Validates the triangle total duration value against total distance combination.
        /// </summary>
        /// <param name="s">Provided distance value to validate.</param>
        /// <param name="tTot">Provided total duration value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the duration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleDurationAgainstDistance(double s, double tTot,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // The edited value is time, so the range comes from solving time for the given
            // distance at both speed limits: the higher speed limit gives the shorter time, so
            // 99999.99 is passed as the bound that yields the minimum.
            return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear),
                MotionParameter.Time, tTot, MotionParameter.Distance, s, MotionParameter.Speed,
                99999.99, 9.999999999999999e-06, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle total distance value against total duration combination.
        /// </summary>
        /// <param name="s">Provided distance value to validate.</param>
        /// <param name="tTot">Provided total duration value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the distance minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleDistanceAgainstDuration(double s, double tTot,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // The edited value is distance, so the range comes from solving distance for the given
            // time at both speed limits: the lower speed gives the shorter distance, so the small
            // speed is passed first to yield the minimum.
            return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear),
                MotionParameter.Distance, s, MotionParameter.Time, tTot, MotionParameter.Speed,
                9.999999999999999e-06, 99999.99, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle total velocity value against total duration combination.
        /// </summary>
        /// <param name="tTot">Provided total duration value to validate.</param>
        /// <param name="vMax">Provided total velocity value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the velocity minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleVelocityAgainstDuration(double tTot, double vMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // The edited value is speed, so the range comes from solving speed for the given time
            // at both acceleration limits, low acceleration first because it gives the lower
            // speed.
            return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear),
                MotionParameter.Speed, vMax, MotionParameter.Time, tTot, MotionParameter.Acceleration,
                2e-08, 999999.9, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle total duration value against total velocity combination.
        /// </summary>
        /// <param name="tTot">Provided total duration value to validate.</param>
        /// <param name="vMax">Provided total velocity value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the duration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleDurationAgainstVelocity(double tTot, double vMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // The acceleration bounds are the reverse of the speed-against-duration case, because
            // the higher acceleration reaches the given speed in the shorter time and so yields
            // the minimum duration.
            return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear),
                MotionParameter.Time, tTot, MotionParameter.Speed, vMax, MotionParameter.Acceleration,
                999999.9, 2e-08, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle total Speed value against total Distance combination.
        /// </summary>
        /// <param name="s">Provided distance value to validate.</param>
        /// <param name="vMax">Provided total velocity value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the velocity minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleVelocityAgainstDistance(double s, double vMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // For a fixed distance, the longest allowed time gives the lowest speed, so the large
            // time bound is passed first to yield the minimum speed.
            return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear),
                MotionParameter.Speed, vMax, MotionParameter.Distance, s, MotionParameter.Time,
                99999.99, 0.0001, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle total Distance value against total Speed combination.
        /// </summary>
        /// <param name="s">Provided distance value to validate.</param>
        /// <param name="vMax">Provided total velocity value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the distance minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleDistanceAgainstVelocity(double s, double vMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // The time bounds are swapped against the speed-against-distance case, because the
            // shortest time gives the smallest distance at a given speed.
            return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear),
                MotionParameter.Distance, s, MotionParameter.Speed, vMax, MotionParameter.Time,
                0.0001, 99999.99, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle acceleration value against total duration and deceleration.
        /// </summary>
        /// <param name="tTot">Provided total duration value to validate.</param>
        /// <param name="aMax">Provided acceleration value to validate.</param>
        /// <param name="dMax">Provided deceleration value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the acceleration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleAccelerationAgainstDurationDeceleration(double tTot, double aMax,
            double dMax, out CalculationValidationProperty dynamicValidationRange)
        {
            // The deceleration argument is ignored here; only acceleration and duration enter the
            // symmetric check.
            return ValidateTriangleAccelerationDecelerationAgainstDuration(tTot, aMax, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle deceleration value against total duration and acceleration.
        /// </summary>
        /// <param name="tTot">Provided total duration value to validate.</param>
        /// <param name="aMax">Provided acceleration value to validate.</param>
        /// <param name="dMax">Provided deceleration value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the deceleration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleDecelerationAgainstDurationAcceleration(double tTot, double aMax,
            double dMax, out CalculationValidationProperty dynamicValidationRange)
        {
            // The acceleration argument is ignored here; deceleration is checked against duration
            // by the same rule as acceleration.
            return ValidateTriangleAccelerationDecelerationAgainstDuration(tTot, dMax, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle acceleration and deceleration value against total duration combination.
        /// It since duration and acceleration and deceleration are symmetrical it calls a private method that
        /// works for both.
        /// </summary>
        /// <param name="tTot">Provided total duration value to validate.</param>
        /// <param name="aMaxDMax">Provided acceleration or deceleration value to validate, depending on which one is being edited.</param>
        /// <param name="dynamicValidationRange">Out parameter for the acceleration or deceleration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        private static bool ValidateTriangleAccelerationDecelerationAgainstDuration(double tTot, double aMaxDMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // The range for acceleration or deceleration comes from solving it for the given time
            // at both distance limits, small distance first because it needs the lower
            // acceleration.
            return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear),
                MotionParameter.Acceleration, aMaxDMax, MotionParameter.Time, tTot, MotionParameter.Distance,
                1e-08, 9999.999, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle total duration value against acceleration and deceleration combination.
        /// </summary>
        /// <param name="tTot">Provided total duration value to validate.</param>
        /// <param name="aMax">Acceleration value.</param>
        /// <param name="dMax">Deceleration value.</param>
        /// <param name="dynamicValidationRange">Out parameter for the total duration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleDurationAgainstAccelerationDeceleration(double tTot, double aMax, double dMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // Acceleration and deceleration may differ here, so the asymmetric helper is used and
            // the distance limits give the duration range.
            return ValidatorHelpers.AsymmetricTriangleValidator(PhysicalParameter.Time, tTot, aMax, dMax,
                PhysicalParameter.Distance, 1e-08, 9999.999,
                out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle acceleration value against total distance and deceleration.
        /// </summary>
        /// <param name="s">Provided distance value to validate.</param>
        /// <param name="aMax">Provided acceleration value to validate.</param>
        /// <param name="dMax">Provided deceleration value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the acceleration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleAccelerationAgainstDistanceDeceleration(double s, double aMax, double dMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // The deceleration argument is ignored; acceleration is checked alone against
            // distance.
            return ValidateTriangleAccelerationDecelerationAgainstDistance(s, aMax, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle deceleration value against total distance and acceleration.
        /// </summary>
        /// <param name="s">Provided distance value to validate.</param>
        /// <param name="aMax">Provided acceleration value to validate.</param>
        /// <param name="dMax">Provided deceleration value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the deceleration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleDecelerationAgainstDistanceAcceleration(double s, double aMax, double dMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // The acceleration argument is ignored; deceleration is checked alone against
            // distance.
            return ValidateTriangleAccelerationDecelerationAgainstDistance(s, dMax, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle acceleration and deceleration value against total distance combination.
        /// It since distance and acceleration and deceleration are symmetrical it calls a private method that
        /// works for both.
        /// </summary>
        /// <param name="s">Provided distance value to validate.</param>
        /// <param name="aMaxDMax">Provided acceleration or deceleration value to validate, depending on which one is being edited.</param>
        /// <param name="dynamicValidationRange">Out parameter for the acceleration or deceleration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        private static bool ValidateTriangleAccelerationDecelerationAgainstDistance(double s, double aMaxDMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // For a fixed distance, the longest time needs the lowest acceleration, so the large
            // time bound is passed first to yield the minimum.
            return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear),
                MotionParameter.Acceleration, aMaxDMax, MotionParameter.Distance, s, MotionParameter.Time,
                99999.99, 0.0001, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle total distance value against acceleration and deceleration combination.
        /// </summary>
        /// <param name="s">Provided distance value to validate.</param>
        /// <param name="aMax">Acceleration value.</param>
        /// <param name="dMax">Deceleration value.</param>
        /// <param name="dynamicValidationRange">Out parameter for the total distance minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleDistanceAgainstAccelerationDeceleration(double s, double aMax, double dMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // The duration limits give the distance range for the given pair of acceleration and
            // deceleration values.
            return ValidatorHelpers.AsymmetricTriangleValidator(PhysicalParameter.Distance, s, aMax, dMax,
                PhysicalParameter.Time, 0.0001, 99999.99,
                out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle acceleration value against total velocity and deceleration.
        /// </summary>
        /// <param name="vMax">Provided velocity value to validate.</param>
        /// <param name="aMax">Provided acceleration value to validate.</param>
        /// <param name="dMax">Provided deceleration value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the acceleration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleAccelerationAgainstVelocityDeceleration(double vMax, double aMax,
            double dMax, out CalculationValidationProperty dynamicValidationRange)
        {
            // The deceleration argument is ignored; acceleration is checked alone against speed.
            return ValidateTriangleAccelerationDecelerationAgainstVelocity(vMax, aMax, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle deceleration value against total velocity and acceleration.
        /// </summary>
        /// <param name="vMax">Provided velocity value to validate.</param>
        /// <param name="aMax">Provided acceleration value to validate.</param>
        /// <param name="dMax">Provided deceleration value to validate.</param>
        /// <param name="dynamicValidationRange">Out parameter for the deceleration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleDecelerationAgainstVelocityAcceleration(double vMax, double aMax,
            double dMax, out CalculationValidationProperty dynamicValidationRange)
        {
            // The acceleration argument is ignored; deceleration is checked alone against speed.
            return ValidateTriangleAccelerationDecelerationAgainstVelocity(vMax, dMax, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle acceleration and deceleration value against total velocity combination.
        /// It since velocity and acceleration and deceleration are symmetrical it calls a private method that
        /// works for both.
        /// </summary>
        /// <param name="vMax">Provided velocity value to validate.</param>
        /// <param name="aMaxDMax">Provided acceleration or deceleration value to validate, depending on which one is being edited.</param>
        /// <param name="dynamicValidationRange">Out parameter for the acceleration or deceleration minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        private static bool ValidateTriangleAccelerationDecelerationAgainstVelocity(double vMax, double aMaxDMax,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // Reaching a given speed over the largest distance needs the lowest acceleration, so
            // the large distance bound is passed first to yield the minimum.
            return ValidatorHelpers.SymmetricValidator(MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear),
                MotionParameter.Acceleration, aMaxDMax, MotionParameter.Speed, vMax, MotionParameter.Distance,
                9999.999, 1e-08, out dynamicValidationRange);
        }

        /// <summary>
        /// Validates the triangle total velocity value against acceleration and deceleration combination.
        /// </summary>
        /// <param name="vMax">Provided velocity value to validate.</param>
        /// <param name="aMax">Acceleration value.</param>
        /// <param name="dMax">Deceleration value.</param>
        /// <param name="dynamicValidationRange">Out parameter for the velocity minimum and maximum values calculated.</param>
        /// <returns>Returns true if the provided value is within the dynamic validation range.</returns>
        public static bool ValidateTriangleVelocityAgainstAccelerationDeceleration(double vMax, double aMax,
            double dMax, out CalculationValidationProperty dynamicValidationRange)
        {
            // The distance limits give the speed range for the given pair of acceleration and
            // deceleration values.
            return ValidatorHelpers.AsymmetricTriangleValidator(PhysicalParameter.Speed, vMax, aMax, dMax,
                PhysicalParameter.Distance, 1e-08, 9999.999,
                out dynamicValidationRange);
        }

        #endregion Half Rule Linear
    }
}
