/*
 * Range checks for a free motion profile: each public method tests one of speed, distance,
 * duration, acceleration or deceleration against the others and outputs the allowed range for it.
 * The three-value checks get one limit from MotionCalculator under HalfRuleLinear and derive the
 * other by halving or doubling. They use GetDelta to report an exclusive bound as a nearby
 * inclusive one. The four-value checks delegate to ValidatorHelpers.AsymmetricTrapezoidValidation
 * with the tested parameter first, and the acceleration and deceleration checks share private
 * helpers that ignore the other rate.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion.Norms;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Siemens.Sizer.Significance;
using System;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;

internal static class FreeValidations
{
    /// <summary>
    /// Returns 1 / 10^significantDigits, using the count reported by
    /// Significance.RoundToSigDigits(value, 7); a count of 3 gives 0.001. NaN is returned
    /// unchanged.
    /// </summary>
    internal static double GetDelta(double value)
    {
        var delta = value;

        if (!double.IsNaN(delta))
        {
            var (displayString, significantDigits) = Significance.RoundToSigDigits(value, 7);

            delta = 1/Math.Pow(10, significantDigits);
        }

        return delta;
    }

    public static bool ValidateVelocityAgainstDurationAndDistance(double s, double tTot, double vMax,
        out CalculationValidationProperty? dynamicValidationRange)
    {
        // If duration or distance is missing, the method outputs no range and fails;
        // AreThereMissingParameters decides what counts as missing.
        if (ValidatorHelpers.AreThereMissingParameters(tTot, s))
        {
            dynamicValidationRange = null;
            return false;
        }

        // The speed computed from time and distance is the inclusive upper limit, and half of it
        // is the exclusive lower limit.
        var motionCalculator = MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear);
        motionCalculator.Calculate(
            MotionParameter.Time, tTot,
            MotionParameter.Distance, s
        );
        var upperVelocityLimit = motionCalculator.Speed.Value;
        var lowerVelocityLimit = upperVelocityLimit / 2;

        // The lower bound is exclusive, so delta is added to the reported minimum. If the
        // calculated speed is 4, the lower limit is 2: vMax 2 fails and vMax 3 passes.
        dynamicValidationRange = new CalculationValidationProperty(
            lowerVelocityLimit + GetDelta(lowerVelocityLimit),
            upperVelocityLimit);
        
        return Compare.Double.IsGreater(vMax, lowerVelocityLimit) &&
               Compare.Double.IsLowerOrEqual(vMax, upperVelocityLimit);
    }

    public static bool ValidateDistanceAgainstVelocityAndDuration(double s, double tTot, double vMax,
        out CalculationValidationProperty? dynamicValidationRange)
    {
        // Needs duration and speed; only the tested distance may be missing.
        if (ValidatorHelpers.AreThereMissingParameters(tTot, vMax))
        {
            dynamicValidationRange = null;
            return false;
        }

        var motionCalculator = MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear);
        motionCalculator.Calculate(
            MotionParameter.Time, tTot,
            MotionParameter.Speed, vMax
        );
        // The distance computed from time and speed is the inclusive lower limit, and twice that
        // is an exclusive upper limit, so delta is subtracted from the reported maximum. With a
        // calculated 10, s = 10 passes and s = 20 fails.
        var lowerDistanceLimit = motionCalculator.Distance.Value;
        var upperDistanceLimit = lowerDistanceLimit * 2;

        dynamicValidationRange = new CalculationValidationProperty(
            lowerDistanceLimit,
            upperDistanceLimit - GetDelta(upperDistanceLimit));

        return Compare.Double.IsGreaterOrEqual(s, lowerDistanceLimit) &&
               Compare.Double.IsLower(s, upperDistanceLimit);
    }

    public static bool ValidateDurationAgainstVelocityAndDistance(double s, double tTot, double vMax,
        out CalculationValidationProperty? dynamicValidationRange)
    {
        // Needs distance and speed before the time can be computed.
        if (ValidatorHelpers.AreThereMissingParameters(s, vMax))
        {
            dynamicValidationRange = null;
            return false;
        }

        var motionCalculator = MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear);
        motionCalculator.Calculate(
            MotionParameter.Distance, s,
            MotionParameter.Speed, vMax
        );
        // The time computed from distance and speed is the inclusive upper limit; half of it is
        // the exclusive lower limit, reported as lower plus delta.
        var upperTimeLimit = motionCalculator.Time.Value;
        var lowerTimeLimit = upperTimeLimit / 2;

        dynamicValidationRange = new CalculationValidationProperty(
            lowerTimeLimit + GetDelta(lowerTimeLimit),
            upperTimeLimit);
        
        return Compare.Double.IsGreater(tTot, lowerTimeLimit) &&
               Compare.Double.IsLowerOrEqual(tTot, upperTimeLimit);
    }

    /// <summary>
    /// dMax is not used; the shared helper checks aMax alone.
    /// </summary>
    public static bool ValidateAccelerationAgainstDurationDistanceAndDeceleration(double s, double tTot, double aMax,
        double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidateAccelerationDecelerationAgainstDurationAndDistance(s, tTot, aMax, out dynamicValidationRange);
    }

    /// <summary>
    /// aMax is not used here. dMax goes through the same helper as the acceleration check, so both
    /// rates get the same range for equal s and tTot.
    /// </summary>
    public static bool ValidateDecelerationAgainstDurationDistanceAndAcceleration(double s, double tTot, double aMax,
        double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidateAccelerationDecelerationAgainstDurationAndDistance(s, tTot, dMax, out dynamicValidationRange);
    }

    private static bool ValidateAccelerationDecelerationAgainstDurationAndDistance(double s, double tTot,
        double aMaxDMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        // Both ramp times are fixed at 0.00001 s (the steepest ramps) for this check.
        return ValidatorHelpers.AsymmetricTrapezoidValidation(
            PhysicalParameter.Acceleration, aMaxDMax,
            PhysicalParameter.Time, tTot,
            PhysicalParameter.AccelerationTime, 0.00001, 0.00001,
            PhysicalParameter.Distance, s,
            out dynamicValidationRange);
    }

    /// <summary>
    /// Duration is tested given distance and both rates; Speed with 0.000001 is the fourth argument
    /// pair passed to the helper.
    /// </summary>
    public static bool ValidateDurationAgainstDistanceAccelerationAndDeceleration(double s, double tTot, double aMax,
        double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidatorHelpers.AsymmetricTrapezoidValidation(
            PhysicalParameter.Time, tTot, PhysicalParameter.Distance, s,
            PhysicalParameter.Acceleration, aMax, dMax,
            PhysicalParameter.Speed,
            0.000001,
            out dynamicValidationRange);
    }

    /// <summary>
    /// Same arguments as the duration check, with Distance and Time swapped as the tested and given
    /// values.
    /// </summary>
    public static bool ValidateDistanceAgainstDurationAccelerationAndDeceleration(double s, double tTot, double aMax,
        double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidatorHelpers.AsymmetricTrapezoidValidation(
            PhysicalParameter.Distance, s, PhysicalParameter.Time, tTot,
            PhysicalParameter.Acceleration, aMax, dMax,
            PhysicalParameter.Speed,
            0.000001,
            out dynamicValidationRange);
    }

    /// <summary>
    /// dMax is not used; the check goes through the shared speed-and-distance helper.
    /// </summary>
    public static bool ValidateAccelerationAgainstVelocityDistanceAndDeceleration(double s, double vMax, double aMax,
        double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidateAccelerationDecelerationAgainstVelocityAndDistance(s, vMax, aMax, out dynamicValidationRange);
    }

    /// <summary>
    /// aMax is not used; dMax shares the acceleration helper.
    /// </summary>
    public static bool ValidateDecelerationAgainstVelocityDistanceAndAcceleration(double s, double vMax, double aMax,
        double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidateAccelerationDecelerationAgainstVelocityAndDistance(s, vMax, dMax, out dynamicValidationRange);
    }

    /// <summary>
    /// Speed and distance are given, and the two ramp times are fixed at 0.00001 as in the
    /// duration-and-distance helper.
    /// </summary>
    private static bool ValidateAccelerationDecelerationAgainstVelocityAndDistance(double s, double vMax,
        double aMaxDMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidatorHelpers.AsymmetricTrapezoidValidation(
            PhysicalParameter.Acceleration, aMaxDMax,
            PhysicalParameter.Speed, vMax,
            PhysicalParameter.AccelerationTime, 0.00001, 0.00001,
            PhysicalParameter.Distance, s,
            out dynamicValidationRange);
    }

    /// <summary>
    /// Speed is tested given distance and both rates, with Time and 99999.99 as the fourth argument
    /// pair.
    /// </summary>
    public static bool ValidateVelocityAgainstDistanceAccelerationAndDeceleration(double s, double vMax, double aMax,
        double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidatorHelpers.AsymmetricTrapezoidValidation(
            PhysicalParameter.Speed, vMax, PhysicalParameter.Distance, s,
            PhysicalParameter.Acceleration, aMax, dMax,
            PhysicalParameter.Time,
            99999.99,
            out dynamicValidationRange);
    }

    /// <summary>
    /// Distance is tested against speed, with the same Time constant as the speed check above.
    /// </summary>
    public static bool ValidateDistanceAgainstVelocityAccelerationAndDeceleration(double s, double vMax, double aMax,
        double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidatorHelpers.AsymmetricTrapezoidValidation(
            PhysicalParameter.Distance, s, PhysicalParameter.Speed, vMax,
            PhysicalParameter.Acceleration, aMax, dMax,
            PhysicalParameter.Time,
            99999.99,
            out dynamicValidationRange);
    }

    /// <summary>
    /// Duration is tested against speed and both rates, with Distance and 9999.999 as the fourth
    /// pair.
    /// </summary>
    public static bool ValidateDurationAgainstVelocityAccelerationAndDeceleration(double tTot, double vMax, double aMax,
        double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidatorHelpers.AsymmetricTrapezoidValidation(
            PhysicalParameter.Time, tTot, PhysicalParameter.Speed, vMax,
            PhysicalParameter.Acceleration, aMax, dMax,
            PhysicalParameter.Distance,
            9999.999,
            out dynamicValidationRange);
    }

    /// <summary>
    /// Speed is tested given duration and both rates, with Distance and 0.0001 as the fourth pair.
    /// </summary>
    public static bool ValidateVelocityAgainstDurationAccelerationAndDeceleration(double tTot, double vMax,
        double aMax, double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidatorHelpers.AsymmetricTrapezoidValidation(
            PhysicalParameter.Speed, vMax, PhysicalParameter.Time, tTot,
            PhysicalParameter.Acceleration, aMax, dMax,
            PhysicalParameter.Distance,
            0.0001,
            out dynamicValidationRange);
    }

    /// <summary>
    /// dMax is not used; only aMax reaches the helper.
    /// </summary>
    public static bool ValidateAccelerationAgainstDurationVelocityAndDeceleration(double tTot, double vMax,
        double aMax, double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidateAccelerationDecelerationAgainstDurationAndVelocity(tTot, vMax, aMax,
            out dynamicValidationRange);
    }

    /// <summary>
    /// aMax is not used; only dMax reaches the helper.
    /// </summary>
    public static bool ValidateDecelerationAgainstDurationVelocityAndAcceleration(double tTot, double vMax,
        double aMax, double dMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidateAccelerationDecelerationAgainstDurationAndVelocity(tTot, vMax, dMax,
            out dynamicValidationRange);
    }

    /// <summary>
    /// Speed and time are the given values, and both ramp times are fixed at 0.00001.
    /// </summary>
    private static bool ValidateAccelerationDecelerationAgainstDurationAndVelocity(double tTot, double vMax,
        double aMaxDMax, out CalculationValidationProperty? dynamicValidationRange)
    {
        return ValidatorHelpers.AsymmetricTrapezoidValidation(
            PhysicalParameter.Acceleration, aMaxDMax,
            PhysicalParameter.Speed, vMax,
            PhysicalParameter.AccelerationTime, 0.00001, 0.00001,
            PhysicalParameter.Time, tTot,
            out dynamicValidationRange);
    }
}
