/*
 * Turns a movement defined by two physical values into distance, speed, acceleration and jerk
 * curves by way of a MotionCalculator. IngestParameters reads the pair named by the bag's
 * definition combination into MotionTransferData and settles Direction. Calculate feeds that pair
 * to the calculator, signed by Direction, and writes all four results back. RebuildDynamics then
 * places the calculator's curves on the timeline at a start time, continuing from the previous
 * distance. Calculate switches on the combination that IngestParameters stores.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base;

public abstract class CalculatorMovement : Movement
{
    #region Properties

    /// <summary>
    /// Calculate and RebuildDynamics both read from this field, but nothing in this class assigns
    /// it.
    /// </summary>
    protected MotionCalculator calculator;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CalculatorMovement"/> class.
    /// </summary>
    /// <param name="movementGroup">The group the movement should belong to.</param>
    /// <param name="movementType">The moving element should belong to.</param>
    /// <param name="profile">The profile the movement should get the profile of.</param>
    public CalculatorMovement(MovementGroup movementGroup, MovementType movementType, Profile profile)
        : base(movementGroup, movementType, profile)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// Every curve is shifted right by time. The distance curve is also raised by the value under
    /// the profile's distance type in previousValues, so previousValues must hold that key. A
    /// backward movement mirrors each curve's y values with factor -1.
    /// </summary>
    internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
    {
        var profile = this.Profile;
        // This is 1 for Forward and -1 for any other direction. It is used as the y factor in
        // Scale.
        var mutliplicator = this.Direction == DirectionType.Forward ? 1 : -1;

        // For example, a calculator range of 0..2 s with time 3 becomes 3..5 s.
        Dynamics.TimeRange = calculator.TimeRange.Translate(time);

        // Only distance gets a y offset, so position carries on from before. For example, a
        // previous distance of 10 and a calculated 5 end at 15.
        var distance = calculator.Distance.Function.Scale(1, mutliplicator).Translate(time, previousValues[profile.TypeOfDistance]);
        distance.SnapLastYValuesToZero = true;
        Dynamics.Bind(profile.TypeOfDistance, distance);

        var speed = calculator.Speed.Function.Scale(1, mutliplicator).Translate(time);
        speed.SnapLastYValuesToZero = true;
        Dynamics.Bind(profile.TypeOfSpeed, speed);

        var acceleration = calculator.Acceleration.Function.Scale(1, mutliplicator).Translate(time);
        acceleration.SnapLastYValuesToZero = true;
        Dynamics.Bind(profile.TypeOfAcceleration, acceleration);

        var jerk = calculator.Jerk.Function.Scale(1, mutliplicator).Translate(time);
        jerk.SnapLastYValuesToZero = true;
        Dynamics.Bind(profile.TypeOfJerk, jerk);

        FinalizeDynamics(time, previousValues);
    }

    /// <summary>
    /// For the three Time combinations, only the non-time value decides the direction. For the
    /// other three, both values go to CheckDirection and then through CheckValue with the resulting
    /// direction. A combination with no case here still stores its type but reads nothing, and
    /// Calculate later throws for it.
    /// </summary>
    protected override void IngestParameters(ParameterBag parameters)
    {
        var definitionCombination = Movement.GetDefinitionParameterCombination(parameters);
        // This is stored before the switch because Calculate switches on it.
        this.MotionTransferData.CombinationType = definitionCombination;

        switch (definitionCombination)
        {
            case DefinitionParameterCombination.TimeDistance:
                this.MotionTransferData.Time = (double)parameters[PhysicalParameter.Time];
                this.MotionTransferData.Distance = (double)parameters[PhysicalParameter.Distance];
                this.Direction = Movement.CheckDirection(this.Direction, this.MotionTransferData.Distance);

                break;
            case DefinitionParameterCombination.TimeSpeed:
                this.MotionTransferData.Time = (double)parameters[PhysicalParameter.Time];
                this.MotionTransferData.Speed = (double)parameters[PhysicalParameter.Speed];
                this.Direction = Movement.CheckDirection(this.Direction, this.MotionTransferData.Speed);

                break;
            case DefinitionParameterCombination.TimeAcceleration:
                this.MotionTransferData.Time = (double)parameters[PhysicalParameter.Time];
                this.MotionTransferData.Acceleration = (double)parameters[PhysicalParameter.Acceleration];
                this.Direction = Movement.CheckDirection(this.Direction, this.MotionTransferData.Acceleration);

                break;
            case DefinitionParameterCombination.DistanceSpeed:
                this.MotionTransferData.Distance = (double)parameters[PhysicalParameter.Distance];
                this.MotionTransferData.Speed = (double)parameters[PhysicalParameter.Speed];
                // Both values are passed because either may carry the sign, unlike the Time cases,
                // where time carries none.
                this.Direction = Movement.CheckDirection(this.Direction, this.MotionTransferData.Distance, this.MotionTransferData.Speed);

                // CheckValue runs only after Direction is settled, so both values see the final
                // direction.
                this.MotionTransferData.Distance = Movement.CheckValue(this.Direction, this.MotionTransferData.Distance);
                this.MotionTransferData.Speed = Movement.CheckValue(this.Direction, this.MotionTransferData.Speed);

                break;
            case DefinitionParameterCombination.DistanceAcceleration:
                this.MotionTransferData.Distance = (double)parameters[PhysicalParameter.Distance];
                this.MotionTransferData.Acceleration = (double)parameters[PhysicalParameter.Acceleration];
                this.Direction = Movement.CheckDirection(this.Direction, this.MotionTransferData.Distance, this.MotionTransferData.Acceleration);

                this.MotionTransferData.Distance = Movement.CheckValue(this.Direction, this.MotionTransferData.Distance);
                this.MotionTransferData.Acceleration = Movement.CheckValue(this.Direction, this.MotionTransferData.Acceleration);

                break;
            case DefinitionParameterCombination.SpeedAcceleration:
                this.MotionTransferData.Speed = (double)parameters[PhysicalParameter.Speed];
                this.MotionTransferData.Acceleration = (double)parameters[PhysicalParameter.Acceleration];
                this.Direction = Movement.CheckDirection(this.Direction, this.MotionTransferData.Speed, this.MotionTransferData.Acceleration);

                this.MotionTransferData.Speed = Movement.CheckValue(this.Direction, this.MotionTransferData.Speed);
                this.MotionTransferData.Acceleration = Movement.CheckValue(this.Direction, this.MotionTransferData.Acceleration);

                break;
        }
    }

    /// <summary>
    /// Non-time inputs are multiplied by the direction factor on the way in and again on the way
    /// out; time never is. For example, Backward with Distance 5 and Speed 2 passes -5 and -2, and
    /// a calculated distance of -5 is stored back as 5. All four MotionTransferData values are then
    /// overwritten, including those not given as input.
    /// </summary>
    protected override void Calculate()
    {
        var muliplicator = this.Direction == DirectionType.Forward ? 1 : -1;

        switch (this.MotionTransferData.CombinationType)
        {
            case DefinitionParameterCombination.TimeDistance:
                this.calculator.Calculate(MotionParameter.Time, this.MotionTransferData.Time,
                    MotionParameter.Distance, muliplicator * this.MotionTransferData.Distance);

                break;
            case DefinitionParameterCombination.TimeSpeed:
                this.calculator.Calculate(MotionParameter.Time, this.MotionTransferData.Time,
                    MotionParameter.Speed, muliplicator * this.MotionTransferData.Speed);

                break;
            case DefinitionParameterCombination.TimeAcceleration:
                this.calculator.Calculate(MotionParameter.Time, this.MotionTransferData.Time,
                    MotionParameter.Acceleration, muliplicator * this.MotionTransferData.Acceleration);

                break;
            case DefinitionParameterCombination.DistanceSpeed:
                this.calculator.Calculate(MotionParameter.Distance, muliplicator * this.MotionTransferData.Distance,
                    MotionParameter.Speed, muliplicator * this.MotionTransferData.Speed);

                break;
            case DefinitionParameterCombination.DistanceAcceleration:
                this.calculator.Calculate(MotionParameter.Distance, muliplicator * this.MotionTransferData.Distance,
                    MotionParameter.Acceleration, muliplicator * this.MotionTransferData.Acceleration);

                break;
            case DefinitionParameterCombination.SpeedAcceleration:
                this.calculator.Calculate(MotionParameter.Speed, muliplicator * this.MotionTransferData.Speed,
                    MotionParameter.Acceleration, muliplicator * this.MotionTransferData.Acceleration);

                break;
            default:
                throw new InvalidOperationException("Definition parameter combination stored in object is not defined");
        }

        // Re-applying the factor undoes the input sign, so MotionTransferData keeps the sign
        // convention it had after IngestParameters.
        this.MotionTransferData.Time = this.calculator.Time.Value;
        this.MotionTransferData.Distance = muliplicator * this.calculator.Distance.Value;
        this.MotionTransferData.Speed = muliplicator * this.calculator.Speed.Value;
        this.MotionTransferData.Acceleration = muliplicator * this.calculator.Acceleration.Value;

        // This uses the calculated time, since the ingested time is set only for the Time
        // combinations.
        this.AdjustPhaseTimingEqually(this.MotionTransferData.Time);
    }

    #endregion
}
