/*
 * Checks a movement's motion values (distance, duration, max velocity, acceleration, deceleration)
 * for consistency by choosing which of them form a two-, three- or four-value combination and
 * listing the rest as ignored, then handing both lists, a range check per value and cross-checks
 * per value to CombinationValidators, whose bool is returned. The two-value checks also pass the
 * profile type from GetProfileType together with trapeze, triangle and, for duration with
 * velocity, flying change-over cross-checks. The three- and four-value checks pass triangle or
 * free cross-checks and no profile type. Pause time, empty columns and additional values are
 * checked by separate methods that write IsValid and IsEdited on the movement's PinableDouble
 * values, and IsValidPauseTimeCombination takes the outcome of the motion check as
 * isValidMovement.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation
{
internal static class BaseValidations
{
    /// <summary>
    /// Distance is paired with duration, and the other four values, pause time among them, are
    /// passed as ignored; trapeze and triangle cross-checks are both supplied, in the order
    /// distance-against-duration then duration-against-distance, which follows the order of the
    /// props.
    /// </summary>
    internal static bool IsDurationDistanceCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateDoubleCombinations(props: new[] {
                movement.Distance,
                movement.Duration
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Acceleration,
                movement.MaxVelocity,
                movement.Deceleration,
            },

            MinMaxConstraintValidators.ValidateDistance,
            MinMaxConstraintValidators.ValidateDuration,
            GetProfileType(movement),
            TrapezeValidations.ValidateTrapezoidDistanceAgainstDuration,
            TrapezeValidations.ValidateTrapezoidDurationAgainstDistance,

            TriangleValidations.ValidateTriangleDistanceAgainstDuration,
            TriangleValidations.ValidateTriangleDurationAgainstDistance);
    }

    /// <summary>
    /// The previous movement's speed is added as a third value so the cross-checks can take the
    /// speed this movement starts from into account, and the flying change-over pair is supplied as
    /// an extra set of cross-checks.
    /// </summary>
    internal static bool IsDurationVelocityCombinationValid(MotionProfileMovement movement, double? previousSpeed)
    {
        // The plain velocity range check is the default; only a movement classed as Stepwise gets
        // the stepwise range check in its place.
        Func<double, bool> minMaxValidation = MinMaxConstraintValidators.ValidateVelocity;

        var profileType = GetProfileType(movement);

        if (profileType == ProfileType.Stepwise)
        {
            minMaxValidation = MinMaxConstraintValidators.ValidateVelocityStepwise;
        }

        // A missing previous speed is passed as 0, for example for the first movement of a
        // profile, so the third value always holds a number.
        return CombinationValidators.ValidateDoubleCombinations(props: new[] {
                movement.Duration,
                movement.MaxVelocity,
                new PinableDouble(previousSpeed ?? 0, false, false)
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Acceleration,
                movement.Distance,
                movement.Deceleration
            },

            MinMaxConstraintValidators.ValidateDuration,
            minMaxValidation,
            profileType,
            TrapezeValidations.ValidateTrapezoidDurationAgainstVelocity,
            TrapezeValidations.ValidateTrapezoidVelocityAgainstDuration,

            TriangleValidations.ValidateTriangleDurationAgainstVelocity,
            TriangleValidations.ValidateTriangleVelocityAgainstDuration,
            FlyingChangeOverValidation.ValidateDurationAgainstVelocity,
            FlyingChangeOverValidation.ValidateVelocityAgainstDuration);
    }

    /// <summary>
    /// Only the trapeze cross-checks are supplied here, so no triangle check takes part in this
    /// pairing.
    /// </summary>
    internal static bool IsDurationAccelerationCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateDoubleCombinations(props: new[] {
                movement.Duration,
                movement.Acceleration
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Distance,
                movement.MaxVelocity,
                movement.Deceleration
            },

            MinMaxConstraintValidators.ValidateDuration,
            MinMaxConstraintValidators.ValidateAcceleration,
            GetProfileType(movement),
            TrapezeValidations.ValidateTrapezoidDurationAgainstAcceleration,
            TrapezeValidations.ValidateTrapezoidAccelerationAgainstDuration);
    }

    /// <summary>
    /// Distance with velocity uses the plain velocity range check whatever the profile type, unlike
    /// the duration and velocity pairing.
    /// </summary>
    internal static bool IsDistanceVelocityCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateDoubleCombinations(props: new[] {
                movement.Distance,
                movement.MaxVelocity
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Duration,
                movement.Acceleration,
                movement.Deceleration
            },

            MinMaxConstraintValidators.ValidateDistance,
            MinMaxConstraintValidators.ValidateVelocity,
            GetProfileType(movement),
            TrapezeValidations.ValidateTrapezoidDistanceAgainstVelocity,
            TrapezeValidations.ValidateTrapezoidVelocityAgainstDistance,

            TriangleValidations.ValidateTriangleDistanceAgainstVelocity,
            TriangleValidations.ValidateTriangleVelocityAgainstDistance);
    }

    /// <summary>
    /// The four trailing nulls leave the triangle and flying change-over cross-check slots empty,
    /// so only the trapeze pair is supplied.
    /// </summary>
    internal static bool IsDistanceAccelerationCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateDoubleCombinations(props: new[] {
                movement.Distance,
                movement.Acceleration
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Duration,
                movement.MaxVelocity,
                movement.Deceleration
            },

            MinMaxConstraintValidators.ValidateDistance,
            MinMaxConstraintValidators.ValidateAcceleration,
            GetProfileType(movement),
            TrapezeValidations.ValidateTrapezoidDistanceAgainstAcceleration,
            TrapezeValidations.ValidateTrapezoidAccelerationAgainstDistance, null, null, null, null);
    }

    /// <summary>
    /// As for distance with acceleration, only the trapeze cross-checks are supplied and the
    /// remaining slots are passed as null.
    /// </summary>
    internal static bool IsVelocityAccelerationCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateDoubleCombinations(props: new[] {
                movement.MaxVelocity,
                movement.Acceleration
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Duration,
                movement.Distance,
                movement.Deceleration
            },

            MinMaxConstraintValidators.ValidateVelocity,
            MinMaxConstraintValidators.ValidateAcceleration,
            GetProfileType(movement),
            TrapezeValidations.ValidateTrapezoidVelocityAgainstAcceleration,
            TrapezeValidations.ValidateTrapezoidAccelerationAgainstVelocity, null, null, null, null);
    }

    /// <summary>
    /// Each of the three values gets its own range check and a free cross-check against the other
    /// two, for example distance against velocity and duration.
    /// </summary>
    internal static bool IsDurationDistanceVelocityCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateTripleCombinations(props: new[] {
                movement.Distance,
                movement.Duration,
                movement.MaxVelocity
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Acceleration,
                movement.Deceleration
            },
            MinMaxConstraintValidators.ValidateDistance,
            MinMaxConstraintValidators.ValidateDuration,
            MinMaxConstraintValidators.ValidateVelocity,
            FreeValidations.ValidateDistanceAgainstVelocityAndDuration,
            FreeValidations.ValidateDurationAgainstVelocityAndDistance,
            FreeValidations.ValidateVelocityAgainstDurationAndDistance);
    }

    /// <summary>
    /// Deceleration is range-checked with the acceleration validator, so both are held to the same
    /// limits; the cross-checks are the triangle ones, each value tested against the other two.
    /// </summary>
    internal static bool IsDurationAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateTripleCombinations(props: new[] {
                movement.Duration,
                movement.Acceleration,
                movement.Deceleration
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Distance,
                movement.MaxVelocity
            },
            MinMaxConstraintValidators.ValidateDuration,
            MinMaxConstraintValidators.ValidateAcceleration,
            MinMaxConstraintValidators.ValidateAcceleration,
            TriangleValidations.ValidateTriangleDurationAgainstAccelerationDeceleration,
            TriangleValidations.ValidateTriangleAccelerationAgainstDurationDeceleration,
            TriangleValidations.ValidateTriangleDecelerationAgainstDurationAcceleration);
    }

    /// <summary>
    /// Same layout as the duration triple, with distance as the first value and triangle
    /// cross-checks against acceleration and deceleration.
    /// </summary>
    internal static bool IsDistanceAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateTripleCombinations(props: new[] {
                movement.Distance,
                movement.Acceleration,
                movement.Deceleration
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Duration,
                movement.MaxVelocity
            },
            MinMaxConstraintValidators.ValidateDistance,
            MinMaxConstraintValidators.ValidateAcceleration,
            MinMaxConstraintValidators.ValidateAcceleration,
            TriangleValidations.ValidateTriangleDistanceAgainstAccelerationDeceleration,
            TriangleValidations.ValidateTriangleAccelerationAgainstDistanceDeceleration,
            TriangleValidations.ValidateTriangleDecelerationAgainstDistanceAcceleration);
    }

    /// <summary>
    /// Velocity with acceleration and deceleration also uses the triangle cross-checks, one for
    /// each value against the other two.
    /// </summary>
    internal static bool IsVelocityAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateTripleCombinations(props: new[] {
                movement.MaxVelocity,
                movement.Acceleration,
                movement.Deceleration
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Duration,
                movement.Distance
            },
            MinMaxConstraintValidators.ValidateVelocity,
            MinMaxConstraintValidators.ValidateAcceleration,
            MinMaxConstraintValidators.ValidateAcceleration,
            TriangleValidations.ValidateTriangleVelocityAgainstAccelerationDeceleration,
            TriangleValidations.ValidateTriangleAccelerationAgainstVelocityDeceleration,
            TriangleValidations.ValidateTriangleDecelerationAgainstVelocityAcceleration);
    }

    /// <summary>
    /// Four values are checked together, each with a range check and a free cross-check against the
    /// other three; only pause time and max velocity are ignored.
    /// </summary>
    internal static bool IsDurationDistanceAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateQuadCombinations(props: new[] {
                movement.Distance,
                movement.Duration,
                movement.Acceleration,
                movement.Deceleration
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.MaxVelocity
            },
            MinMaxConstraintValidators.ValidateDistance,
            MinMaxConstraintValidators.ValidateDuration,
            MinMaxConstraintValidators.ValidateAcceleration,
            MinMaxConstraintValidators.ValidateAcceleration,
            FreeValidations.ValidateDistanceAgainstDurationAccelerationAndDeceleration,
            FreeValidations.ValidateDurationAgainstDistanceAccelerationAndDeceleration,
            FreeValidations.ValidateAccelerationAgainstDurationDistanceAndDeceleration,
            FreeValidations.ValidateDecelerationAgainstDurationDistanceAndAcceleration);
    }

    /// <summary>
    /// Duration, velocity, acceleration and deceleration form the set here, with distance and pause
    /// time ignored.
    /// </summary>
    internal static bool IsDurationVelocityAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateQuadCombinations(props: new[] {
                movement.Duration,
                movement.MaxVelocity,
                movement.Acceleration,
                movement.Deceleration
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Distance
            },
            MinMaxConstraintValidators.ValidateDuration,
            MinMaxConstraintValidators.ValidateVelocity,
            MinMaxConstraintValidators.ValidateAcceleration,
            MinMaxConstraintValidators.ValidateAcceleration,
            FreeValidations.ValidateDurationAgainstVelocityAccelerationAndDeceleration,
            FreeValidations.ValidateVelocityAgainstDurationAccelerationAndDeceleration,
            FreeValidations.ValidateAccelerationAgainstDurationVelocityAndDeceleration,
            FreeValidations.ValidateDecelerationAgainstDurationVelocityAndAcceleration);
    }

    /// <summary>
    /// Distance, velocity, acceleration and deceleration form the set here, with duration and pause
    /// time ignored.
    /// </summary>
    internal static bool IsDistanceVelocityAccelerationDecelerationCombinationValid(MotionProfileMovement movement)
    {
        return CombinationValidators.ValidateQuadCombinations(props: new[] {
                movement.Distance,
                movement.MaxVelocity,
                movement.Acceleration,
                movement.Deceleration
            },
            ignoredProps: new[] {
                movement.PauseTime,
                movement.Duration
            },
            MinMaxConstraintValidators.ValidateDistance,
            MinMaxConstraintValidators.ValidateVelocity,
            MinMaxConstraintValidators.ValidateAcceleration,
            MinMaxConstraintValidators.ValidateAcceleration,
            FreeValidations.ValidateDistanceAgainstVelocityAccelerationAndDeceleration,
            FreeValidations.ValidateVelocityAgainstDistanceAccelerationAndDeceleration,
            FreeValidations.ValidateAccelerationAgainstVelocityDistanceAndDeceleration,
            FreeValidations.ValidateDecelerationAgainstVelocityDistanceAndAcceleration);
    }

    /// <summary>
    /// Decides whether the pause time may stand, marks PauseTime.IsValid and IsEdited, and for a
    /// movement with no motion values marks all five of them valid and unedited.
    /// </summary>
    internal static bool IsValidPauseTimeCombination(MotionProfileMovement movement,
        bool isValidMovement,
        MotionProfileMovement? previousMovement)
    {
        // A movement counts here when it is stepwise and has a max velocity above zero; a missing
        // flag or velocity makes this false.
        var isMotorSpeed = (movement.Stepwise?.Value ?? false) && movement.MaxVelocity?.Value > 0;
        var isPreviousMotorSpeed = (previousMovement?.Stepwise?.Value ?? false) && previousMovement.MaxVelocity?.Value > 0;

        // True when a positive pause meets a stepwise movement with speed, either this one or the
        // previous one while this one is not stepwise or has no velocity; such a pause is then
        // marked invalid. Example: a stepwise movement with max velocity 2 and pause 0.5 sets this
        // true, while a pause of 0 or NaN keeps it false.
        var isPauseTimeCombinationValid = movement.PauseTime!.Value > 0 &&
                                          (isMotorSpeed || (isPreviousMotorSpeed &&
                                          ((!movement.Stepwise?.Value ?? false) ||
                                          double.IsNaN(movement.MaxVelocity?.Value ?? double.NaN))));

        // An empty (NaN) pause passes the range part, so only a given pause is range-checked.
        movement.PauseTime.IsValid = (double.IsNaN(movement.PauseTime.Value) ||
                                         MinMaxConstraintValidators.ValidatePauseTime(movement))
                                     && !isPauseTimeCombinationValid;
        
        // True only when all five motion values are empty, the case of a pure dwell.
        var areValuesNaN = double.IsNaN(movement.Distance.Value) &&
                           double.IsNaN(movement.MaxVelocity.Value) &&
                           double.IsNaN(movement.Duration.Value) &&
                           double.IsNaN(movement.Acceleration.Value) &&
                           double.IsNaN(movement.Deceleration.Value);

        // A dwell, with no motion values and only a pause, is valid on the range check and the
        // combination rule, even if the movement itself failed.
        var dwell = areValuesNaN && MinMaxConstraintValidators.ValidatePauseTime(movement) &&
                    !isPauseTimeCombinationValid;

        // Either a valid movement with a valid pause or a valid dwell is enough; both sides are
        // always evaluated, since | does not short-circuit.
        var isPauseTimeValid = (isValidMovement && movement.PauseTime.IsValid) |
                               dwell;

        // The edit flag on the pause is cleared once it has been checked, so the next pass treats
        // the value as unchanged.
        if (movement.PauseTime.IsEdited)
        {
            movement.PauseTime.IsEdited = false;
        }

        // With no motion values there is nothing to cross-check, so the empty cells are marked
        // valid and unedited rather than keeping stale flags.
        if (areValuesNaN)
        {
            movement.MaxVelocity.IsValid = true;
            movement.Acceleration.IsValid = true;
            movement.Deceleration.IsValid = true;
            movement.Distance.IsValid = true;
            movement.Duration.IsValid = true;

            movement.MaxVelocity.IsEdited = false;
            movement.Acceleration.IsEdited = false;
            movement.Deceleration.IsEdited = false;
            movement.Distance.IsEdited = false;
            movement.Duration.IsEdited = false;
        }

        return isPauseTimeValid;
    }
    
    /// <summary>
    /// Tests triangle, then trapezoid, then stepwise, and the first flag that is editable, set and
    /// backed by exactly three pins wins; with none matching the movement counts as an asymmetric
    /// trapeze. Example: triangle and trapezoid both set with three pins gives Triangle.
    /// </summary>
    internal static ProfileType GetProfileType(MotionProfileMovement movement)
    {
        if (movement.Triangle.IsEditable)
        {
            if ((movement.Triangle?.Value ?? false) && movement.SumOfPins == 3)
            {
                return ProfileType.Triangle;
            }
        }

        if (movement.Trapezoid.IsEditable)
        {
            if ((movement.Trapezoid?.Value ?? false) && movement.SumOfPins == 3)
            {
                return ProfileType.SymmetricTrapeze;
            }
        }

        if (movement.Stepwise.IsEditable)
        {
            if ((movement.Stepwise?.Value ?? false) && movement.SumOfPins == 3)
            {
                return ProfileType.Stepwise;
            }
        }

        return ProfileType.AsymmetricTrapeze;
    }

    /// <summary>
    /// Uses the same test as the trapezoid branch of GetProfileType but without the triangle check
    /// ahead of it, so it can be true for a movement that GetProfileType classes as Triangle.
    /// </summary>
    internal static bool IsTrapezoidMovement(MotionProfileMovement movement)
    {
        return movement.Trapezoid.IsEditable && movement.Trapezoid.Value && movement.SumOfPins == 3;
    }
    
    /// <summary>
    /// A null movement counts as empty; otherwise a column is empty when all six values, pause time
    /// included, are NaN, and then all six are marked valid.
    /// </summary>
    internal static bool IsEmptyColumn(MotionProfileMovement movement)
    {
        if (movement == null)
        {
            return true;
        }

        var sumOfValues = new List<PinableDouble> { movement.Duration,
                                                   movement.Distance,
                                                   movement.MaxVelocity,
                                                   movement.Acceleration,
                                                   movement.Deceleration,
                                                   movement.PauseTime}
                                                  .Count(x => !double.IsNaN(x.Value));

        var isEmptyColumn = sumOfValues == 0;

        if (isEmptyColumn)
        {
            movement.Duration.IsValid = true;
            movement.MaxVelocity.IsValid = true;
            movement.Distance.IsValid = true;
            movement.Acceleration.IsValid = true;
            movement.Deceleration.IsValid = true;
            movement.PauseTime.IsValid = true;
        }

        return isEmptyColumn;
    }

    /// <summary>
    /// Only values flagged as edited get a range check; the others keep their current IsValid, and
    /// deceleration uses the acceleration limits. Edit flags are left as they are.
    /// </summary>
    internal static void MinMaxValidationIfNotValidPinCombination(MotionProfileMovement movement)
    {
        if (movement.Distance.IsEdited)
        {
            movement.Distance.IsValid = MinMaxConstraintValidators.ValidateDistance(movement.Distance.Value);
        }

        if (movement.Duration.IsEdited)
        {
            movement.Duration.IsValid = MinMaxConstraintValidators.ValidateDuration(movement.Duration.Value);
        }

        if (movement.MaxVelocity.IsEdited)
        {
            movement.MaxVelocity.IsValid = MinMaxConstraintValidators.ValidateVelocity(movement.MaxVelocity.Value);
        }

        if (movement.Acceleration.IsEdited)
        {
            movement.Acceleration.IsValid = MinMaxConstraintValidators.ValidateAcceleration(movement.Acceleration.Value);
        }

        if (movement.Deceleration.IsEdited)
        {
            movement.Deceleration.IsValid = MinMaxConstraintValidators.ValidateAcceleration(movement.Deceleration.Value);
        }
    }

    /// <summary>
    /// Every additional value is range-checked and its flag written in its own statement, so all
    /// seven flags are updated even when an earlier one fails, and only then are they combined.
    /// </summary>
    internal static bool AdditionalValuesMinMaxValidation(MotionProfileMovement movement)
    {
        movement.AdditionalMass.IsValid = MinMaxConstraintValidators.ValidateAdditionalMass(movement.AdditionalMass.Value);

        movement.PolarDistance.IsValid = MinMaxConstraintValidators.ValidatePolarDistance(movement.PolarDistance.Value);

        movement.PolarAngle.IsValid = MinMaxConstraintValidators.ValidatePolarAngle(movement.PolarAngle.Value);

        movement.AdditionalTorque.IsValid = MinMaxConstraintValidators.ValidateAdditionalTorque(movement.AdditionalTorque.Value);

        movement.AdditionalForce.IsValid = MinMaxConstraintValidators.ValidateAdditionalForce(movement.AdditionalForce.Value);

        movement.AdditionalInertia.IsValid = MinMaxConstraintValidators.ValidateAdditionalInertia(movement.AdditionalInertia.Value);

        movement.AdditionalAngle.IsValid = MinMaxConstraintValidators.ValidateAdditionalAngle(movement.AdditionalAngle.Value);

        return movement.AdditionalMass.IsValid &&
               movement.PolarDistance.IsValid &&
               movement.PolarAngle.IsValid &&
               movement.AdditionalTorque.IsValid &&
               movement.AdditionalForce.IsValid &&
               movement.AdditionalInertia.IsValid &&
               movement.AdditionalAngle.IsValid;
    }

    /// <summary>
    /// Returns false for a null movement; otherwise it is the stepwise test of GetProfileType,
    /// without the triangle and trapezoid checks that come before it there.
    /// </summary>
    public static bool IsStepwiseMovement(MotionProfileMovement movement)
    {
        if (movement == null)
        {
            return false;
        }

        return movement.Stepwise.IsEditable && movement.Stepwise.Value && movement.SumOfPins == 3;
    }
}
}
