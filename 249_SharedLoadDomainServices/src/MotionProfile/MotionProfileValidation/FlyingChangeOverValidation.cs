/*
 * Validates speed against duration, and duration against speed, for a flying change-over that
 * takes previousSpeed into account. Each method compares the speeds to choose Acceleration or
 * Deceleration arguments and hands everything to ValidatorHelpers.TryFlyingChangeOverValidator,
 * which fills the range. The one exception is equal speeds in the duration check, which is handled
 * locally.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;

internal static class FlyingChangeOverValidation
{
    public static bool ValidateVelocityAgainstDuration(double tTot, double vMax, double previousSpeed,
        out CalculationValidationProperty? dynamicValidationRange)
    {
        // With a positive previous speed, the deceleration argument is previousSpeed / tTot; for
        // example 10 over 2 gives 5. A tTot of zero or less uses 0.0001 instead, so there is no
        // division by zero.
        if (Compare.Double.IsGreater(previousSpeed, 0))
        {
            return ValidatorHelpers.TryFlyingChangeOverValidator(
                PhysicalParameter.Speed, vMax,
                PhysicalParameter.Time, tTot,
                PhysicalParameter.Deceleration, (tTot > 0) ? previousSpeed / tTot : 0.0001,
                PhysicalParameter.Acceleration, 999999.9,
                previousSpeed, out dynamicValidationRange);
        }
        
        // With a zero or negative previousSpeed, both rate arguments are passed as Acceleration
        // constants.
        return ValidatorHelpers.TryFlyingChangeOverValidator(
            PhysicalParameter.Speed, vMax,
            PhysicalParameter.Time, tTot,
            PhysicalParameter.Acceleration, 0.0001,
            PhysicalParameter.Acceleration, 999999.9,
            previousSpeed, out dynamicValidationRange);
    }

    public static bool ValidateDurationAgainstVelocity(double tTot, double vMax, double previousSpeed,
        out CalculationValidationProperty? dynamicValidationRange)
    {
        // A target below the previous speed passes Deceleration arguments, and one above passes
        // Acceleration arguments. Both comparisons use Compare.Double, so speeds that count as
        // equal there reach the fixed range below.
        if (Compare.Double.IsLower(vMax, previousSpeed))
        {
            return ValidatorHelpers.TryFlyingChangeOverValidator(
                PhysicalParameter.Time, tTot,
                PhysicalParameter.Speed, vMax,
                PhysicalParameter.Deceleration, 999999.9,
                PhysicalParameter.Deceleration, 0.0001,
                previousSpeed, out dynamicValidationRange);
        }

        if (Compare.Double.IsGreater(vMax, previousSpeed))
        {
            return ValidatorHelpers.TryFlyingChangeOverValidator(
                PhysicalParameter.Time, tTot,
                PhysicalParameter.Speed, vMax,
                PhysicalParameter.Acceleration, 999999.9,
                PhysicalParameter.Acceleration, 0.0001,
                previousSpeed, out dynamicValidationRange);
        }
        
        // For equal speeds, tTot is checked inclusively against a fixed range: tTot 0 fails, but
        // the range is still output.
        dynamicValidationRange = new CalculationValidationProperty(minValue:0.0001, maxValue:99999.99);

        return (Compare.Double.IsGreaterOrEqual(tTot, dynamicValidationRange.MinValue) &&
                Compare.Double.IsLowerOrEqual(tTot, dynamicValidationRange.MaxValue));
    }
}
