/*
 * Holds the outcome of checking a rotary motor against a load cycle: dimensioning results and
 * their status, plus an optional load envelope curve and time curves, all read-only after
 * construction. The two static copy methods build a new result carrying new speed or overload
 * data. They hand the change to the copy helpers of the results and status types and carry both
 * curves over unchanged, so no property of the source is reassigned.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.MotorCheckResults;

public sealed class MotorCheckAgainstLoadcycleResult
{
    /// <summary>
    /// The two curve arguments default to null, so callers without curves can leave them out; each
    /// property is set only here because none has a setter.
    /// </summary>
    public MotorCheckAgainstLoadcycleResult(RotaryMotorDimensioningResults rotaryMotorDimensioningResults, MotorDimensioningStatusLoadMotor motorDimensioningStatusLoadMotor, List<CurvePoint2D> loadEnvelopeCurve = null, MotorTimeCurves motorTimeCurves = null)
    {
        RotaryMotorDimensioningResults = rotaryMotorDimensioningResults;
        MotorDimensioningStatusLoadMotor = motorDimensioningStatusLoadMotor;
        LoadEnvelopeCurve = loadEnvelopeCurve;
        MotorTimeCurves = motorTimeCurves;
    }

    public RotaryMotorDimensioningResults RotaryMotorDimensioningResults { get; }
    public MotorDimensioningStatusLoadMotor MotorDimensioningStatusLoadMotor { get; }
    public List<CurvePoint2D> LoadEnvelopeCurve { get; }
    public MotorTimeCurves MotorTimeCurves { get; }

    public static MotorCheckAgainstLoadcycleResult CreateCopyWithSpeedUtilizationData(MotorCheckAgainstLoadcycleResult source, ValidationResult okSpeedUtilization, double? speedUtilization)
    {
        // A null source gives a null copy instead of an exception; speedUtilization may itself be
        // null.
        if (source == null)
        {
            return null;
        }

        // The curve list and time curves are passed by reference, so the copy and the source share
        // the same instances, and a change made to the list through one is visible through the
        // other.
        return new MotorCheckAgainstLoadcycleResult(
            RotaryMotorDimensioningResults.CreateCopyWithSpeedUtilization(source.RotaryMotorDimensioningResults, speedUtilization),
            MotorDimensioningStatusLoadMotor.CreateCopyWithSpeedUtilization(source.MotorDimensioningStatusLoadMotor, okSpeedUtilization),
            source.LoadEnvelopeCurve,
            source.MotorTimeCurves);
    }

    /// <summary>
    /// Works like the speed variant but passes overload results and the overload validation to the
    /// helpers, again returning null for a null source.
    /// </summary>
    public static MotorCheckAgainstLoadcycleResult CreateCopyWithOverloadUtilizationData(MotorCheckAgainstLoadcycleResult source, ValidationResult okOverloadUtilization, DimensioningResultsOverload overloadResults)
    {
        if (source == null)
        {
            return null;
        }

        return new MotorCheckAgainstLoadcycleResult(
            RotaryMotorDimensioningResults.CreateCopyWithOverloadResults(source.RotaryMotorDimensioningResults, overloadResults),
            MotorDimensioningStatusLoadMotor.CreateCopyWithOverloadUtilization(source.MotorDimensioningStatusLoadMotor, okOverloadUtilization),
            source.LoadEnvelopeCurve,
            source.MotorTimeCurves);
    }
}
