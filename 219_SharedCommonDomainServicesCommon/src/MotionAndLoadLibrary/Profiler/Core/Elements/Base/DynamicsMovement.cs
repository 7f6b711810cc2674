/*
 * Builds a movement's timeline curves from a MotionDynamics object and offers a sign normalization
 * for MotionTransferData. RebuildDynamics shifts the four curves to the start time, lifts distance
 * by the previous distance, and limits each curve to the shifted time range before binding it.
 * Unlike the calculator-based movement, it applies no direction factor.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base;

internal abstract class DynamicsMovement : Movement
{
    #region Properties

    /// <summary>
    /// This supplies the time range and the four curve functions, but nothing in this class assigns
    /// it.
    /// </summary>
    protected MotionDynamics motionDynamics;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DynamicsMovement"/> class.
    /// </summary>
    /// <param name="movementGroup">The group the movement should belong to.</param>
    /// <param name="movementType">The moving element should belong to.</param>
    /// <param name="profile">The profile the movement should get the profile of.</param>
    public DynamicsMovement(MovementGroup movementGroup, MovementType movementType, Profile profile)
        : base(movementGroup, movementType, profile)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// Curves keep their own signs, and previousValues must hold the profile's distance key.
    /// </summary>
    internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
    {
        var profile = this.Profile;

        // This is set first because every DefineRangeX call below reads it.
        Dynamics.TimeRange = motionDynamics.TimeRange.Translate(time);

        var distance = motionDynamics.Distance.Function.Translate(time, previousValues[profile.TypeOfDistance]);
        distance.SnapLastYValuesToZero = true;

        distance.DefineRangeX(Dynamics.TimeRange);

        Dynamics.Bind(profile.TypeOfDistance, distance);

        var speed = motionDynamics.Speed.Function.Translate(time);
        speed.SnapLastYValuesToZero = true;

        speed.DefineRangeX(Dynamics.TimeRange);

        Dynamics.Bind(profile.TypeOfSpeed, speed);

        var acceleration = motionDynamics.Acceleration.Function.Translate(time);
        acceleration.SnapLastYValuesToZero = true;

        acceleration.DefineRangeX(Dynamics.TimeRange);

        Dynamics.Bind(profile.TypeOfAcceleration, acceleration);

        var jerk = motionDynamics.Jerk.Function.Translate(time);
        jerk.SnapLastYValuesToZero = true;

        jerk.DefineRangeX(Dynamics.TimeRange);

        Dynamics.Bind(profile.TypeOfJerk, jerk);

        this.FinalizeDynamics(time, previousValues);
    }

    /// <summary>
    /// Gives all three values the sign that appears only once. One negative and two positive values
    /// become all negative, for example {5, 2, -1} becomes {-5, -2, -1}. One positive and two
    /// negative values become all positive. Matching signs or any zero leave the values unchanged.
    /// After the first rewrite no positive value is left, so the second test cannot undo it.
    /// </summary>
    protected void CheckDirection()
    {
        var values = new double[] { this.MotionTransferData.Distance, this.MotionTransferData.Speed, this.MotionTransferData.Acceleration };
        if (values.Count(item => item < 0) == 1)
            if (values.Count(item => item > 0) == 2)
                for (int i = 0; i < 3; i++)
                    values[i] = values[i] < 0 ? values[i] : (values[i] *= -1);

        if (values.Count(item => item > 0) == 1)
            if (values.Count(item => item < 0) == 2)
                for (int i = 0; i < 3; i++)
                    values[i] = values[i] > 0 ? values[i] : (values[i] *= -1);

        this.MotionTransferData.Distance = values[0];
        this.MotionTransferData.Speed = values[1];
        this.MotionTransferData.Acceleration = values[2];
    }

    #endregion
}
