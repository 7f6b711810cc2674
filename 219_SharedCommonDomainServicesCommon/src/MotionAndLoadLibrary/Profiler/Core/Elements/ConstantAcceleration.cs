/*
 * Models a segment with one constant acceleration. IngestParameters records which two of time,
 * distance, speed change and acceleration are given. CalculateFromPrevious derives the other two
 * from the start speed, stores all four in MotionTransferData and times the single phase.
 * RebuildDynamics builds the acceleration over the segment's time range and integrates it into
 * speed and distance that continue from the previous values, and UpdateParameters writes the
 * results back as definition parameters.
 */
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements;

internal class ConstantAcceleration : Segment
{
    /// <summary>
    /// Creates the single phase whose timing CalculateFromPrevious sets.
    /// </summary>
    public ConstantAcceleration(Profile profile) : base(MovementGroup.Segment, MovementType.ConstantAcceleration, profile)
    {
        CreatePhases(1);
    }

    public bool IsSpeedRelative { get; internal set; }

    /// <summary>
    /// Defaults to time 1 and distance 1; from standstill the TimeDistance case then gives
    /// acceleration 2 and a speed gain of 2.
    /// </summary>
    public override void ResetToDefault()
    {
        MotionTransferData.CombinationType = DefinitionParameterCombination.TimeDistance;
        InitializeParameter(PhysicalParameter.Time, 1);
        InitializeParameter(PhysicalParameter.Distance, 1);
    }

    /// <summary>
    /// Acceleration is defined on [time, time + T]; speed is its integral from time plus the
    /// previous speed, distance is the integral of speed plus the previous distance, and jerk is
    /// the derivative of the constant.
    /// </summary>
    internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
    {
        CalculateFromPrevious(previousValues);

        var profile = Profile;
        var curveAcceleration = new ConstantFunction(MotionTransferData.Acceleration).Translate(time, 0).DefineRangeX(new ValueRange(time, time + MotionTransferData.Time));
        var curveSpeed = curveAcceleration.Integrate(time).Translate(0, previousValues[profile.TypeOfSpeed]);
        var curveTorque = curveSpeed.Integrate(time).Translate(0, previousValues[profile.TypeOfDistance]);
        var curveJerk = curveAcceleration.Derivative;

        Dynamics.TimeRange = curveAcceleration.DefinedRangeX;
        Dynamics.Bind(profile.TypeOfDistance, curveTorque);
        Dynamics.Bind(profile.TypeOfSpeed, curveSpeed);
        Dynamics.Bind(profile.TypeOfAcceleration, curveAcceleration);
        Dynamics.Bind(profile.TypeOfJerk, curveJerk);
        FinalizeDynamics(time, previousValues);
    }

    protected override void Calculate()
    { }

    /// <summary>
    /// Only records which pair of parameters was given; the values themselves are read later from
    /// the definition parameters.
    /// </summary>
    protected override void IngestParameters(ParameterBag parameters)
    {
        var combination = GetDefinitionParameterCombination(parameters);
        MotionTransferData.CombinationType = combination;
    }

    /// <summary>
    /// Speed is stored as an absolute value: the start speed plus the computed change.
    /// </summary>
    internal override void UpdateParameters()
    {
        SetDefinitionParameter(PhysicalParameter.Time, MotionTransferData.Time);
        SetDefinitionParameter(PhysicalParameter.Distance, MotionTransferData.Distance);
        SetDefinitionParameter(PhysicalParameter.Speed, ConditionsStart[Profile.TypeOfSpeed] + MotionTransferData.Speed);
        SetDefinitionParameter(PhysicalParameter.Acceleration, MotionTransferData.Acceleration);
    }

    /// <summary>
    /// Here n is the speed change from the start speed, and phi is the total distance, including
    /// the start speed's share v0·t.
    /// </summary>
    private void CalculateFromPrevious(IDictionary<Physical, double> previousValues)
    {
        var initialSpeed = previousValues[Profile.TypeOfSpeed];

        var parameterBag = DefinitionParameter;
        double t = parameterBag[PhysicalParameter.Time].PreciseValue,
               phi = parameterBag[PhysicalParameter.Distance].PreciseValue,
               n = parameterBag[PhysicalParameter.Speed].PreciseValue,
               alpha = parameterBag[PhysicalParameter.Acceleration].PreciseValue;

        // Die angegebene Enddrehzahl gilt nicht als absolute Drehzahl, sondern als Drehzahl bezogen auf die Startdrehzahl.
        if (IsSpeedRelative)
        {
            IsSpeedRelative = false;
        }
        else
        {
            n -= initialSpeed;
        }

        switch (MotionTransferData.CombinationType)
        {
            // From phi = v0·t + alpha·t²/2: with v0 = 0, t = 2 and phi = 4, alpha is 2 and n is 4.
            case DefinitionParameterCombination.TimeDistance:
                alpha = 2.0 * (phi - initialSpeed * t) / (t * t);
                n = alpha * t;
                break;

            case DefinitionParameterCombination.TimeSpeed:
                alpha = n / t;
                phi = alpha / 2.0 * (t * t) + initialSpeed * t;
                break;

            case DefinitionParameterCombination.TimeAcceleration:
                n = alpha * t;
                phi = t * t * alpha / 2.0 + initialSpeed * t;
                break;

            // Time is the distance divided by the average speed v0 + n/2.
            case DefinitionParameterCombination.DistanceSpeed:
                t = phi / (.5 * n + initialSpeed);
                alpha = 2.0 * (phi - initialSpeed * t) / (t * t);
                break;

            // Roots of alpha·t²/2 + v0·t − phi = 0. The non-negative root is taken, the smaller
            // one when both qualify, and zero acceleration falls back to phi/v0. With v0 = 0, phi
            // = 1 and alpha = 2 the roots are −1 and 1, so t = 1.
            case DefinitionParameterCombination.DistanceAcceleration:
                var tl = (-initialSpeed - System.Math.Sqrt(initialSpeed * initialSpeed + 2.0 * phi * alpha)) / alpha;
                var ts = (-initialSpeed + System.Math.Sqrt(initialSpeed * initialSpeed + 2.0 * phi * alpha)) / alpha;
                t = alpha.Equals(0.0) ? phi / initialSpeed : (tl < 0 || (ts >= 0 && ts < tl) ? ts : tl);
                n = alpha * t;
                break;

            case DefinitionParameterCombination.SpeedAcceleration:
                t = n / alpha;
                phi = t * t * alpha / 2.0 + previousValues[Profile.TypeOfSpeed] * t;
                break;

            // Any other combination value throws.
            default:
                throw new System.InvalidOperationException("Definition parameter combination stored in object is not defined");
        }

        MotionTransferData.Time = t;
        MotionTransferData.Distance = phi;
        MotionTransferData.Speed = n;
        MotionTransferData.Acceleration = alpha;

        // The single phase spans the whole time, and ValidateTimeData then checks the result.
        AdjustPhaseTimingEqually(MotionTransferData.Time);
        ValidateTimeData(MotionTransferData.Time);
    }
}
