/*
 * Builds a speed change that follows an S-curve: constant jerk up, an optional plateau at the
 * acceleration limit, then constant jerk down, so acceleration ramps instead of jumping.
 * CalculateFromPrevious reads the target speed, the acceleration limit and the jerk from the
 * definition parameters. It derives the phase times, stores its results in MotionTransferData and
 * returns a speed curve that starts at the previous segment's speed. RebuildDynamics turns that
 * curve into distance, speed, acceleration and jerk functions shifted to the segment start time,
 * and UpdateParameters copies MotionTransferData back into the definition parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements;

internal class AccelerationWithJerkLimit : Segment
{
    public AccelerationWithJerkLimit(Profile profile) : base(MovementGroup.Segment, MovementType.AccelerationWithJerkLimit, profile)
    { }

    /// <summary>
    /// When true, the next CalculateFromPrevious treats the stored speed as a change from the start
    /// speed; that method clears the flag, so later rebuilds treat the speed as absolute.
    /// </summary>
    public bool IsSpeedRelative { get; internal set; }

    public override void ResetToDefault()
    {
        InitializeParameter(PhysicalParameter.Speed, 1);
        InitializeParameter(PhysicalParameter.Acceleration, 1);
        InitializeParameter(PhysicalParameter.Jerk, 1);
    }

    /// <summary>
    /// Mirrors the target speed about the start speed: with start 100 and target 300 the change of
    /// +200 becomes -200, giving a target of -100, and the new definition is then re-applied.
    /// </summary>
    public override void Invert()
    {
        var initialSpeed = ConditionsStart[Profile.TypeOfSpeed];
        double relativeSpeed = (double)DefinitionParameter[PhysicalParameter.Speed] - initialSpeed;
        SetDefinitionParameter(PhysicalParameter.Speed, initialSpeed - relativeSpeed);
        ApplyMotionParameters(DefinitionParameter);
    }

    /// <summary>
    /// The curve is computed on a local time axis starting at zero and shifted here to the segment
    /// start; speed gets no vertical offset because CalculateFromPrevious already added the start
    /// speed, while distance continues from the previous distance.
    /// </summary>
    internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
    {
        var curve = CalculateFromPrevious(previousValues);
        var profile = Profile;
        var motionDynamics = new MotionDynamics(
            profile.TypeOfApplication.IsLinear(),
            curve,
            MotionParameter.Speed);
        Dynamics.TimeRange = motionDynamics.TimeRange.Translate(time);
        Dynamics.Bind(
            profile.TypeOfDistance,
            motionDynamics.Distance.Function.Translate(time, previousValues[profile.TypeOfDistance]));
        Dynamics.Bind(
            profile.TypeOfSpeed,
            motionDynamics.Speed.Function.Translate(time, 0));
        Dynamics.Bind(
            profile.TypeOfAcceleration,
            motionDynamics.Acceleration.Function.Translate(time, 0));
        Dynamics.Bind(
            profile.TypeOfJerk,
            motionDynamics.Jerk.Function.Translate(time, 0));

        FinalizeDynamics(time, previousValues);
    }

    /// <summary>
    /// Copies results back: jerk as a magnitude, speed as an absolute value by adding the stored
    /// change to the start speed, and acceleration with its sign as computed.
    /// </summary>
    internal override void UpdateParameters()
    {
        SetDefinitionParameter(PhysicalParameter.Jerk, System.Math.Abs(MotionTransferData.Jerk));
        SetDefinitionParameter(PhysicalParameter.Speed, ConditionsStart[Profile.TypeOfSpeed] + MotionTransferData.Speed);
        SetDefinitionParameter(PhysicalParameter.Acceleration, MotionTransferData.Acceleration);
    }

    /// <summary>
    /// All three values are required even when IsSpeedRelative is false; only the relative case
    /// rewrites the definition, deriving a direction from speed and acceleration and passing each
    /// value through CheckValue with it.
    /// </summary>
    protected override void IngestParameters(ParameterBag parameters)
    {
        if (!parameters.ContainsKey(PhysicalParameter.Speed))
            throw new ArgumentOutOfRangeException(nameof(parameters), "parameters must contain a speed value");

        if (!parameters.ContainsKey(PhysicalParameter.Acceleration))
            throw new ArgumentOutOfRangeException(nameof(parameters), "parameters  must contain a acceleration value");

        if (!parameters.ContainsKey(PhysicalParameter.Jerk))
            throw new ArgumentOutOfRangeException(nameof(parameters), "parameters  must contain a jerk value");

        if (IsSpeedRelative)
        {
            parameters.TryGetValue(PhysicalParameter.Speed, out var speedParameter);
            parameters.TryGetValue(PhysicalParameter.Acceleration, out var accelerationParameter);
            parameters.TryGetValue(PhysicalParameter.Jerk, out var jerkParameter);

            Direction = Elements.Base.Movement.CheckDirection2(Direction, (double)speedParameter, (double)accelerationParameter);
            var parameterBag = DefinitionParameter;
            parameterBag[PhysicalParameter.Speed].PreciseValue = Elements.Base.Movement.CheckValue(Direction, (double)speedParameter);
            parameterBag[PhysicalParameter.Acceleration].PreciseValue = Elements.Base.Movement.CheckValue(Direction, (double)accelerationParameter);
            parameterBag[PhysicalParameter.Jerk].PreciseValue = Elements.Base.Movement.CheckValue(Direction, (double)jerkParameter);

            // Re-applies every item of the updated bag so the changed precise values go through
            // SetDefinitionParameter.
            foreach (var item in (IEnumerable<ParameterBag.ParameterItem>)parameterBag)
            {
                SetDefinitionParameter(item);
            }
        }
    }

    protected override void Calculate()
    { }

    /// <summary>
    /// Jerk and acceleration are used as magnitudes; the sign of the speed change alone sets the
    /// direction of every phase.
    /// </summary>
    private SteadyFunction CalculateFromPrevious(IDictionary<Physical, double> previousValues)
    {
        var initialSpeed = previousValues[Profile.TypeOfSpeed];
        var jerk = System.Math.Abs(DefinitionParameter[PhysicalParameter.Jerk].PreciseValue);
        var finalSpeed = DefinitionParameter[PhysicalParameter.Speed].PreciseValue;
        var acceleration = System.Math.Abs(DefinitionParameter[PhysicalParameter.Acceleration].PreciseValue);

        // Die angegebene Enddrehzahl gilt nicht als absolute Drehzahl, sondern als Drehzahl bezogen auf die Startdrehzahl.
        if (IsSpeedRelative)
        {
            // Consumed once, so a rebuild after UpdateParameters, which stores an absolute speed,
            // subtracts the start speed instead.
            IsSpeedRelative = false;
        }
        else
        {
            // Absolute target turned into a change: start 50 and target 80 give 30.
            finalSpeed -= initialSpeed;
        }

        finalSpeed = MathExtensions.SnapToZero(finalSpeed);

        // A zero change yields a flat curve at the start speed over a nominal length of 1 with a
        // single phase, so the segment still has a time range.
        if (finalSpeed == 0)
        {
            // Bypass calculation if segment has no effect.
            var bypassCurve = new ConstantFunction(initialSpeed).DefineRangeX(new ValueRange(0, 1));

            AdjustPhaseCount(1);
            AdjustPhaseTimingEqually(1);

            MotionTransferData.Time = bypassCurve.DefinedRangeX.Width;
            MotionTransferData.Jerk = jerk;
            MotionTransferData.Speed = finalSpeed;
            MotionTransferData.Acceleration = acceleration;

            return bypassCurve;
        }

        // Sign of the change; it multiplies jerk and acceleration so decelerations mirror
        // accelerations. Root searches below look only at non-negative times.
        var direction = System.Math.Sign(finalSpeed);
        var focusRange = new ValueRange(0, double.PositiveInfinity);

        // Normal calculation of function.
        var linear = Profile.TypeOfApplication.IsLinear();
        var rangedFunction = new RangedFunction();
        
        var accelerationPhase = new MotionDynamics(
            linear,
            new ConstantFunction(direction * jerk),
            MotionParameter.Jerk);

        // First time at which constant jerk reaches the acceleration limit, and the speed gained
        // by then; with jerk 10 and acceleration 10 this is t = 1 and a gain of 5, if
        // accelerationPhase integrates from zero.
        var timeAtAcceleration = accelerationPhase.Acceleration.Function.Resolve(direction * acceleration, focusRange).First().X;
        var peakSpeed = accelerationPhase.Speed.GetY(timeAtAcceleration);

        // Both values share the sign of direction, so the ratio is positive for decelerations too.
        // If the gain at the acceleration limit covers at least half the change, the limit is
        // never reached and jerk simply reverses; with the numbers above a change of 8 gives 5/4 ≥
        // 1.
        if (peakSpeed / (finalSpeed / 2) >= 1)
        {
            // Two way calculation.
            var timeAtPeak = accelerationPhase.Speed.Function.Resolve(finalSpeed / 2, focusRange).First().X;

            rangedFunction.Define(0, new ConstantFunction(direction * jerk));
            rangedFunction.Define(timeAtPeak, new ConstantFunction(-direction * jerk));
            rangedFunction.Close(2 * timeAtPeak);
        }
        else
        {
            // Three way calculation.
            var timeAtPlateau = (finalSpeed - 2 * peakSpeed) / (direction * acceleration);

            rangedFunction.Define(0, new ConstantFunction(direction * jerk));
            rangedFunction.Define(timeAtAcceleration, new ConstantFunction(0));
            rangedFunction.Define(timeAtAcceleration + timeAtPlateau, new ConstantFunction(-direction * jerk));
            rangedFunction.Close(2 * timeAtAcceleration + timeAtPlateau);
        }
        // Phase count and timing follow the pieces of the jerk function, two or three.
        var phasecount = rangedFunction.RangeCount;
        AdjustPhaseCount(phasecount);
        AdjustPhaseTiming(rangedFunction);
        MotionTransferData.Time = rangedFunction.DefinedRangeX.Width;
        // Stores signed jerk and acceleration and the relative speed change; UpdateParameters
        // turns these back into definition values.
        MotionTransferData.Jerk = direction * jerk;
        MotionTransferData.Speed = finalSpeed;
        MotionTransferData.Acceleration = direction * acceleration;

        var motionDynamics = new MotionDynamics(
            linear,
            rangedFunction,
            MotionParameter.Jerk);

        // Speed integrated from the jerk pieces, lifted by the start speed so it continues from
        // the previous segment.
        return motionDynamics.Speed.Function.Translate(0, initialSpeed);
    }
}
