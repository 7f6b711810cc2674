/*
 * Turns the segments of a load cycle into a list of load points and pairs that list with a flag
 * telling whether friction in brake is non-zero. Each point holds speed, torque, acceleration, the
 * gravity and friction torque parts, efficiency, inertia, pause type and movement index. Extract
 * picks one of two walks over the segments. Both walks pass each chosen segment to
 * GetLoadPointsForSegment, which either takes the segment's stored start and end values or samples
 * functions of time across it. Points go into one shared list in segment order.
 */
namespace Shared.Load.DomainServices.LoadCycle;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Load.DomainModel.LoadCycle.Constants;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Siemens.Sizer.Significance;

internal static class ExtractLoadPoints
{
    /// <summary>
    /// Number of equal steps a sampled segment is cut into; with the inclusive loop bound this
    /// gives 11 points for a segment of duration d: 0, 0.1·d, and so on up to d.
    /// </summary>
    private const int Samples = 10;

    /// <summary>
    /// Uses the sinusoidal-torque walk, which stops adding segments once a run of constant movement
    /// has passed 2π, or else the plain walk over every segment.
    /// </summary>
    internal static CalculatedLoadPoints Extract(LoadCycleData load, bool isTorqueSinusoidal)
    {
        var loadpoints = new LoadPointList();

        // With no segments the point list stays empty, and the friction flag is false when the
        // load is null or its friction-in-brake value is zero.
        if (load?.Load?.LoadSegments == null)
        {
            var hasFriction = !(load == null || load.Load?.FrictionInBreak == 0);
            return new CalculatedLoadPoints(hasFriction, loadpoints);
        }

        if (isTorqueSinusoidal)
        {
            loadpoints = ExtractWithSinusodialTorque(load);
        }
        else
        {
            loadpoints = Extract(load);
        }

        return new CalculatedLoadPoints(load.Load.FrictionInBreak != 0, loadpoints);
    }

    private static LoadPointList Extract(LoadCycleData load)
    {
        var loadPoints = new LoadPointList();
        // startTime is never advanced, so each segment is sampled over the range 0 to its own
        // Duration rather than over cycle time.
        double startTime = 0;
        foreach (var segment in load.Load.LoadSegments)
        {
            GetLoadPointsForSegment(startTime, segment, loadPoints);
        }

        return loadPoints;
    }

    private static LoadPointList ExtractWithSinusodialTorque(LoadCycleData load)
    {
        var loadpoints = new LoadPointList();
        const double half2Pi = 2.0 * double.Pi;
        double startTime = 0;
        // Sums the travel |EndLocation| − |StartLocation| of consecutive constant-movement
        // segments; any other movement type resets it to 0.
        double startMovementTime = 0;

        foreach (var segment in load.Load.LoadSegments)
        {
            // The Id 1 load cycle segment ends after half2Pi. The follow-up segments exceed the max value so linear interpolation is broken
            if (startMovementTime <= half2Pi)
            {
                // The check uses the travel summed before this segment, so with travels of π each
                // the first three constant segments are added (the third starts exactly at 2π) and
                // a fourth is skipped at 3π.
                GetLoadPointsForSegment(startTime, segment, loadpoints);
            }

            if (segment.TypeOfMovement == MovementType.Constant)
            {
                startMovementTime += double.Abs(segment.EndLocation) - double.Abs(segment.StartLocation);
            }
            else
            {
                startMovementTime = 0;
            }
        }

        return loadpoints;
    }

    private static void GetLoadPointsForSegment(double startTime, LoadSegment segment, LoadPointList loadPoints)
    {
        var startTorque = segment.StartEffect;
        var endTorque = segment.EndEffect;

        // Precedence groups this as (constant with equal torques) or linear; those need only two
        // end points, while every other case, such as square progress, is sampled over time.
        if (segment.AccelRun == (long)AccelerateProgressType.constant &&
            Compare.Double.IsEqual(startTorque, endTorque) ||
            segment.AccelRun == (long)AccelerateProgressType.linear)
        {
            AddLoadPointsWithConstantTorque(segment, startTorque, endTorque, loadPoints);
        }
        else
        {
            AddLoadPoints(startTime, segment, startTorque, endTorque, loadPoints);
        }
    }

    /// <summary>
    /// The acceleration function is integrated from StartSpeed into speed; torque and its four
    /// gravity and friction parts follow the segment's progress and pause type, and all of these
    /// are evaluated at the same times.
    /// </summary>
    private static void AddLoadPoints(double startTime, LoadSegment segment, double startTorque, double endTorque, LoadPointList loadPoints)
    {
        var endTime = startTime + segment.Duration;
        ValueRange range = new(startTime, endTime);
        SteadyFunction accelerationFunction = ContinuousFunctionsCalculator.CalculateAccelerationFunctionFromLoadSegment(
            segment.StartAcceleration, segment.EndAcceleration, segment.AccelRun, range);

        SteadyFunction speedFunction = ContinuousFunctionsCalculator.IntegrateAndTranslateFunction(segment.StartSpeed, range, accelerationFunction);

        SteadyFunction effectFunction = ContinuousFunctionsCalculator.GetEffectFunction(
            startTorque, endTorque, range, (AccelerateProgressType) segment.AccelRun, segment.PauseType);

        SteadyFunction effectGravityRegenFunction = ContinuousFunctionsCalculator.GetEffectFunction(
            segment.StartEffectGravityRegenerative, segment.EndEffectGravityRegenerative, range, (AccelerateProgressType)segment.AccelRun, segment.PauseType);

        SteadyFunction effectGravityNotEffFunction = ContinuousFunctionsCalculator.GetEffectFunction(
            segment.StartEffectGravityWithoutEfficiency, segment.EndEffectGravityWithoutEfficiency, range, (AccelerateProgressType)segment.AccelRun, segment.PauseType);

        SteadyFunction effectFrictionRegenFunction = ContinuousFunctionsCalculator.GetEffectFunction(
            segment.StartEffectFrictionRegenerative, segment.EndEffectFrictionRegenerative, range, (AccelerateProgressType)segment.AccelRun, segment.PauseType);

        SteadyFunction effectFrictionNotEffFunction = ContinuousFunctionsCalculator.GetEffectFunction(
            segment.StartEffectFrictionWithoutEfficiency, segment.EndEffectFrictionWithoutEfficiency, range, (AccelerateProgressType)segment.AccelRun, segment.PauseType);

        for (double time = startTime; Compare.Double.IsLowerOrEqual(time, endTime); time += segment.Duration / Samples)
        {
            var currentLoadPoint = new LoadPoint(speedFunction.GetValue(time), effectFunction.GetValue(time), accelerationFunction.GetValue(time),
                effectGravityRegenFunction.GetValue(time), effectFrictionRegenFunction.GetValue(time), effectGravityNotEffFunction.GetValue(time),
                effectFrictionNotEffFunction.GetValue(time), segment.TotalEfficiency, segment.MaxInertia, segment.PauseType, segment.MovementIndex);

            // A point equal in value to any point already listed, including points from earlier
            // segments, is not added again.
            if (!loadPoints.Any(x => x.ValueEquals(currentLoadPoint)))
            {
                loadPoints.Add(currentLoadPoint);
            }

            // For square progress, when the next step would pass endTime the end is evaluated
            // directly; setting time to endTime also makes the next increment leave the loop.
            if (segment.AccelRun == (long)AccelerateProgressType.square &&
                Compare.Double.IsGreater(time + segment.Duration / Samples, endTime))
            {
                time = endTime;
                currentLoadPoint = new LoadPoint(speedFunction.GetValue(time), effectFunction.GetValue(time), accelerationFunction.GetValue(time),
                    effectGravityRegenFunction.GetValue(time), effectFrictionRegenFunction.GetValue(time), effectGravityNotEffFunction.GetValue(time),
                    effectFrictionNotEffFunction.GetValue(time), segment.TotalEfficiency, segment.MaxInertia, segment.PauseType, segment.MovementIndex);

                // This end point is added only when exactly one value-equal point is already
                // listed and every listed point has this segment's movement index.
                if (loadPoints.Count(x => x.ValueEquals(currentLoadPoint)) == 1 &&
                    loadPoints.All(x => x.MovementIndex == currentLoadPoint.MovementIndex))
                {
                    loadPoints.Add(currentLoadPoint);
                }
            }
        }
    }

    /// <summary>
    /// Adds the stored start and end values as two points without the duplicate check used for
    /// sampled segments.
    /// </summary>
    private static void AddLoadPointsWithConstantTorque(LoadSegment segment, double startTorque, double endTorque, LoadPointList loadPoints)
    {
        var loadPoint = new LoadPoint(segment.StartSpeed, startTorque, segment.StartAcceleration, segment.StartEffectGravityRegenerative,
            segment.StartEffectFrictionRegenerative, segment.StartEffectGravityWithoutEfficiency, segment.StartEffectFrictionWithoutEfficiency,
            segment.TotalEfficiency, segment.MaxInertia, segment.PauseType, segment.MovementIndex);
        loadPoints.Add(loadPoint);

        loadPoint = new LoadPoint(segment.EndSpeed, endTorque, segment.EndAcceleration, segment.EndEffectGravityRegenerative,
            segment.EndEffectFrictionRegenerative, segment.EndEffectGravityWithoutEfficiency, segment.EndEffectFrictionWithoutEfficiency,
            segment.TotalEfficiency, segment.MaxInertia, segment.PauseType, segment.MovementIndex);
        loadPoints.Add(loadPoint);
    }
}
