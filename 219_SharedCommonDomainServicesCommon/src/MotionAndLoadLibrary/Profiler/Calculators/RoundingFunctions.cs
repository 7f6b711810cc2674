/*
 * Turns an existing motion profile into a rounded one by building a piecewise-constant jerk
 * function and letting MotionDynamics derive the other quantities from it. Each public entry point
 * builds an acceleration phase and a deceleration phase, limited either by jerk or by a rounding
 * time. DefineRoundedMovement joins the two phases with an optional zero-jerk cruise segment. The
 * result is appended to the caller's function list through HandleSteadyFunctions.AddFunctions and
 * returned. The jerk-limited path first gives both phases the same peak speed and fills the
 * remaining distance with constant-speed travel, while the flying-changeover variants build one
 * phase over the whole duration and shift its speed curve by the previous speed.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Calculators;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Shared.Load.DomainModel.MotionProfile;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Calculators;

public static class RoundingFunctions
{
    /// <summary>
    /// Tries the user's acceleration and deceleration limits first, using the large bound 999999.9
    /// when a value is not editable. The limited result is kept only when it still matches the
    /// quantity fixed together with acceleration: distance, duration, or speed when neither of
    /// those is editable. Otherwise the profile is recomputed with both limits lifted.
    /// </summary>
    public static MotionDynamics LinearJerkLimitation(MotionProfileMovement movement, MotionDynamics dynamics, List<MotionFunctions> functions, Dictionary<string, object> additionalValues, int signOfMovement)
    {
        double accelerationLimitation = movement.Acceleration.IsEditable ? movement.Acceleration.Value : 999999.9;
        double decelerationLimitation = movement.Deceleration.IsEditable ? movement.Deceleration.Value : accelerationLimitation;

        var jerkLimitedMovement = CalculateJerkLimitation(movement, dynamics, accelerationLimitation, decelerationLimitation);

        if (movement.Acceleration.IsEditable)
        {
            // Each flag names one combination of editable inputs, and the jerk-limited result is
            // accepted only if the quantity tied to that combination came out equal to the input
            // profile's value.
            bool acceleratonCombinedWithDistance    = movement.Distance.IsEditable && Compare.Double.IsEqual(jerkLimitedMovement.Distance.Value, dynamics.Distance.Value);
            bool acceleratonCombinedWithDuration    = movement.Duration.IsEditable && (!movement.Distance.IsEditable || movement.MaxVelocity.IsEditable || Compare.Double.IsEqual(jerkLimitedMovement.Time, dynamics.Time));
            bool acceleratonCombinedWithDistAndDura = !movement.Distance.IsEditable && !movement.Duration.IsEditable && Compare.Double.IsEqual(jerkLimitedMovement.Speed.Value, dynamics.Speed.Value);

            if (acceleratonCombinedWithDistance || acceleratonCombinedWithDuration || acceleratonCombinedWithDistAndDura)
            {
                HandleSteadyFunctions.AddFunctions(jerkLimitedMovement, functions, additionalValues, signOfMovement);
                return jerkLimitedMovement;
            }
        }

        // Fallback: both limits are set to the same large bound, so the phases are shaped by jerk,
        // distance and speed. On this path the result is appended and returned without any further
        // check.
        accelerationLimitation = 999999.9;
        decelerationLimitation = accelerationLimitation;
        jerkLimitedMovement    = CalculateJerkLimitation(movement, dynamics, accelerationLimitation, decelerationLimitation);
        HandleSteadyFunctions.AddFunctions(jerkLimitedMovement, functions, additionalValues, signOfMovement);
        return jerkLimitedMovement;
    }

    /// <summary>
    /// Uses the same jerk for both phases. The target peak speed is the smaller of the input
    /// profile's speed and the estimate from distance and jerk. Phase times come from the input
    /// profile's acceleration ranges, and rounding times come from the acceleration limits.
    /// </summary>
    private static MotionDynamics CalculateJerkLimitation(MotionProfileMovement movement, MotionDynamics dynamics, double accelerationLimitation, double decelerationLimitation)
    {
        double jerkLimitationAcceleration = movement.Jerk.Value;
        double jerkLimitationDeceleration = jerkLimitationAcceleration;

        double distance = dynamics.Distance.Value;
        double maxSpeed = dynamics.Speed.Value;

        var maximumPossibleSpeed = GetMaximumPossibleSpeedFromJerkAndDistance(distance, jerkLimitationAcceleration, jerkLimitationDeceleration);
        maximumPossibleSpeed = System.Math.Min(maximumPossibleSpeed, maxSpeed);

        var maxAccelerationTime = GetMaxAccelerationTime(dynamics, maximumPossibleSpeed, jerkLimitationAcceleration, true);
        var maxDecelerationTime = GetMaxAccelerationTime(dynamics, maximumPossibleSpeed, jerkLimitationDeceleration, false);

        var maximumPossibleRoundingTimeForAcceleration = GetMaximumPossibleRoundingTime(accelerationLimitation, jerkLimitationAcceleration, maxAccelerationTime, maximumPossibleSpeed);
        var maximumPossibleRoundingTimeForDeceleration = GetMaximumPossibleRoundingTime(decelerationLimitation, jerkLimitationDeceleration, maxDecelerationTime, maximumPossibleSpeed);

        var jerkLimitedAccelerationPhase = GetJerkLimitedAccelerationPhase(maxAccelerationTime, maxSpeed, jerkLimitationAcceleration, accelerationLimitation, maximumPossibleSpeed, maximumPossibleRoundingTimeForAcceleration);
        var jerkLimitedDecelerationPhase = GetJerkLimitedAccelerationPhase(maxDecelerationTime, maxSpeed, jerkLimitationDeceleration, decelerationLimitation, maximumPossibleSpeed, maximumPossibleRoundingTimeForDeceleration);

        // Both phases must end at the same speed so the cruise segment between them is continuous.
        // The phase with the higher speed is replaced by the slower one; for example, speeds 4 and
        // 3 make both phases the phase that reaches 3.
        if (Compare.Double.IsGreater(jerkLimitedAccelerationPhase.Speed.Value, jerkLimitedDecelerationPhase.Speed.Value))
        {
            jerkLimitedAccelerationPhase = jerkLimitedDecelerationPhase;
        }
        else if(Compare.Double.IsLower(jerkLimitedAccelerationPhase.Speed.Value, jerkLimitedDecelerationPhase.Speed.Value))
        {
            jerkLimitedDecelerationPhase = jerkLimitedAccelerationPhase;
        }

        // Any distance the two phases leave uncovered is travelled at the shared peak speed.
        var constantTime = GetConstantTime(jerkLimitedAccelerationPhase, jerkLimitedDecelerationPhase, distance);
        return DefineRoundedMovement(jerkLimitedAccelerationPhase, jerkLimitedDecelerationPhase, constantTime);
    }

    /// <summary>
    /// Keeps the input profile's phase timing and only rounds its corners. The acceleration
    /// function's ranges are read as acceleration, cruise and deceleration, or as acceleration and
    /// deceleration for a triangle profile, and each phase's rounding time is capped at half its
    /// length.
    /// </summary>
    public static MotionDynamics RoundingTimeLinear(MotionProfileMovement movement, MotionDynamics dynamics, List<MotionFunctions> functions, Dictionary<string, object> additionalValues, int signOfMovement)
    {
        var speed = dynamics.Speed.Value;
        var roundingTime = movement.RoundingTime.Value;

        var accelerationTime = GetMaxAccTime(dynamics, 0);
        var constantTime = GetConstantTime(dynamics);
        // In a triangle profile the deceleration range is index 1; otherwise it is index 2, after
        // the cruise range.
        var decelerationTime = GetMaxAccTime(dynamics, IsTriangleProfile(dynamics) ? 1 : 2);

        var accelerationRoundingTime = GetMaxRoundingTime(roundingTime, accelerationTime);
        var decelerationRoundingTime = GetMaxRoundingTime(roundingTime, decelerationTime);

        var accelerationPhase = GetRoundingTimeLimitedAccelerationPhase(accelerationTime, speed, accelerationRoundingTime);
        var decelerationPhase = GetRoundingTimeLimitedAccelerationPhase(decelerationTime, speed, decelerationRoundingTime);

        var roundedMovement = DefineRoundedMovement(accelerationPhase, decelerationPhase, constantTime);
        HandleSteadyFunctions.AddFunctions(roundedMovement, functions, additionalValues, signOfMovement);
        return roundedMovement;
    }

    /// <summary>
    /// Prefers a phase spanning the full available acceleration time, but only when its
    /// acceleration stays within the limit and it reaches at least the target speed. Times of
    /// 0.00001 or less skip that attempt. In every other case the phase is built from the
    /// acceleration limit and the rounding time.
    /// </summary>
    private static MotionDynamics GetJerkLimitedAccelerationPhase(double maxAccelerationTime, double maxSpeedWithoutJerk, double jerkLimAcc, double accelerationLimitation, double maxSpeed, double roundingTimeForAcceleration)
    {
        if (Compare.Double.IsGreater(maxAccelerationTime, 0.00001))
        {
            var jerkLimitedAccelerationPhaseFromMaxAccelerationTime = GetJerkLimitedAccelerationPhaseFromTAccSpeedJerk(maxSpeedWithoutJerk, maxAccelerationTime, jerkLimAcc);
            bool isAccelerationLowerLimitation = Compare.Double.IsLowerOrEqual(jerkLimitedAccelerationPhaseFromMaxAccelerationTime.Acceleration.Value, accelerationLimitation);
            bool isJerkLimitedAccelerationPhaseFromMaxAccelerationTimeValid = Compare.Double.IsGreaterOrEqual(jerkLimitedAccelerationPhaseFromMaxAccelerationTime.Speed.Value, maxSpeed);

            if (isAccelerationLowerLimitation && isJerkLimitedAccelerationPhaseFromMaxAccelerationTimeValid)
            {
                return jerkLimitedAccelerationPhaseFromMaxAccelerationTime;
            }
        }

        return GetJerkLimitedAccelerationPhaseFromAccelerationSpeedJerkRoundingTime(accelerationLimitation, maxSpeed, jerkLimAcc, roundingTimeForAcceleration);
    }

    /// <summary>
    /// Example: distance 10, phase distances 3 and 3 and phase speed 2 give (10 − 6) / 2 = 2 time
    /// units of cruise. The result is 0 when the phases already cover the distance or more. The
    /// deceleration phase's speed is used because both phases carry the same speed after they are
    /// made equal.
    /// </summary>
    private static double GetConstantTime(MotionDynamics accelerationPhase, MotionDynamics decelerationPhase, double distance)
    {
        double roundedMovementDistance = accelerationPhase.Distance.Value + decelerationPhase.Distance.Value;
        double roundedMovementSpeed    = decelerationPhase.Speed.Value;

        bool isConstantTimeRequired = Compare.Double.IsGreaterOrEqual(roundedMovementDistance, distance);
        double constantTime         = 0;
        if (!isConstantTimeRequired)
        {
            constantTime = (distance - roundedMovementDistance) / roundedMovementSpeed; 
        }

        return constantTime;
    }

    /// <summary>
    /// Starts from rt = acceleration limit / jerk, the time constant jerk needs to reach that
    /// acceleration; for example, 10 / 20 = 0.5. Constant jerk over [0, maxAccelerationTime] is
    /// turned into dynamics. If the speed at rt exceeds half the target speed, rt is cut back to
    /// the first time at which that speed equals half the target, or to 0 when no such time is
    /// found.
    /// </summary>
    private static double GetMaximumPossibleRoundingTime(double accelerationLimitation, double jerkLimitation, double maxAccelerationTime, double maxSpeed)
    {
        double rt = accelerationLimitation / jerkLimitation;

        var accelerationToCompare = new MotionDynamics(true,
                                                       new ConstantFunction(jerkLimitation).DefineRangeX(new ValueRange(0, maxAccelerationTime)),
                                                       MotionParameter.Jerk);

        bool roundingTimeDoesntExceedHalfOfMaxSpeed = Compare.Double.IsGreater(accelerationToCompare.Speed.GetY(rt), maxSpeed / 2);
        if (roundingTimeDoesntExceedHalfOfMaxSpeed)
        {
            rt = accelerationToCompare.Speed
                                     .Function
                                     .Resolve(maxSpeed / 2, new ValueRange(0, double.PositiveInfinity))
                                     .FirstOrDefault()?.X ?? 0;
        }

        return rt;
    }

    /// <summary>
    /// Two rounding segments must fit into one phase: a rounding time of 0.4 in a 0.6 phase is cut
    /// to 0.3, while 0.25 is kept.
    /// </summary>
    private static double GetMaxRoundingTime(double roundingTime, double accelerationTime)
    {
        if (!Compare.Double.IsLowerOrEqual(2 * roundingTime, accelerationTime))
        {
            return accelerationTime / 2;
        }

        return roundingTime;
    }

    /// <summary>
    /// Casts the acceleration function to RangedFunction; two ranges mean acceleration directly
    /// followed by deceleration, with no cruise range.
    /// </summary>
    private static bool IsTriangleProfile(MotionDynamics dynamics)
    {
        var accelerationPhase = (RangedFunction)dynamics.Acceleration.Function;
        return accelerationPhase.RangeCount == 2;
    }

    /// <summary>
    /// Lays the phases' jerk ranges end to end from x = 0, using only each range's width, so the x
    /// positions inside each phase are dropped. The deceleration ranges are mirrored with Scale(1,
    /// -1). A zero-jerk range is inserted only for a positive cruise time, and a null phase is
    /// skipped, which lets the flying-changeover methods build one-sided moves.
    /// </summary>
    private static MotionDynamics DefineRoundedMovement(MotionDynamics accelerationPhase, MotionDynamics decelerationPhase, double constantTime)
    {
        var rangedJerkFunction = new RangedFunction();
        double startX = 0;

        if (accelerationPhase is not null)
        {
            foreach (var range in ((RangedFunction)accelerationPhase.Jerk.Function).Ranges)
            {
                rangedJerkFunction.Define(startX, range.Function);
                startX += range.DefinedRangeX.Maximum - range.DefinedRangeX.Minimum;
            }
        }

        bool isConstantTimeRequired = Compare.Double.IsGreater(constantTime, 0);
        if (isConstantTimeRequired)
        {
            rangedJerkFunction.Define(startX, new ConstantFunction(0));
            startX += constantTime;
        }

        if (decelerationPhase is not null)
        {
            foreach (var range in ((RangedFunction)decelerationPhase.Jerk.Function).Ranges)
            {
                rangedJerkFunction.Define(startX, range.Function.Scale(1, -1));
                startX += range.DefinedRangeX.Maximum - range.DefinedRangeX.Minimum;
            }
        }

        // Close ends the last range at the summed width of all ranges.
        rangedJerkFunction.Close(startX);

        return new MotionDynamics(true, (SteadyFunction)rangedJerkFunction, MotionParameter.Jerk);
    }

    /// <summary>
    /// Builds a jerk pulse of +jerk for roundingTime followed by −jerk for roundingTime. If the
    /// speed at its end differs from the target, a zero-jerk plateau of length speed difference /
    /// acceleration is inserted between the halves. For example, end speed 5, target 8 and
    /// acceleration 10 give a 0.3 plateau and an end at 2·roundingTime + 0.3.
    /// </summary>
    private static MotionDynamics GetJerkLimitedAccelerationPhaseFromAccelerationSpeedJerkRoundingTime(double acceleration, double speed, double jerk, double roundingTime)
    {
        var jerkLimitedMovement = new RangedFunction().Define(0, new ConstantFunction(jerk))
                                                      .Define(roundingTime, new ConstantFunction(-jerk))
                                                      .Close(2 * roundingTime);

        var jerkLimitedDynamics = new MotionDynamics(true, (SteadyFunction)jerkLimitedMovement, MotionParameter.Jerk);
        double speedFromJerkLimitedMovement = jerkLimitedDynamics.Speed.GetY(2 * roundingTime);
        double speedDifference = speed - speedFromJerkLimitedMovement;

        if (!Compare.Double.IsEqual(speedDifference, 0))
        {
            double roundingTimeToLowerSpeed = speedDifference / acceleration;

            jerkLimitedMovement = new RangedFunction()
                                        .Define(0, new ConstantFunction(jerk))
                                        .Define(roundingTime, new ConstantFunction(0))
                                        .Define(roundingTime + roundingTimeToLowerSpeed, new ConstantFunction(-jerk))
                                        .Close(2 * roundingTime + roundingTimeToLowerSpeed);
        }

        return new MotionDynamics(true, (SteadyFunction)jerkLimitedMovement, MotionParameter.Jerk);
    }

    /// <summary>
    /// AsymmetricTrapezoid is solved one derivative level up: the speed gain is passed as the
    /// distance and the jerk as the acceleration. DerivateTheWholeMovement then reads the resulting
    /// acceleration as jerk, so the computed trapezoid becomes this phase's acceleration curve.
    /// </summary>
    private static MotionDynamics GetJerkLimitedAccelerationPhaseFromTAccSpeedJerk(double maxSpeed, double accelerationTime, double jerkLimAcc)
    {
        var jerkLimitedDynamics = MotionCalculatorFunctions.AsymmetricTrapezoid(PhysicalParameter.Time, accelerationTime, PhysicalParameter.Distance, maxSpeed, PhysicalParameter.Acceleration, jerkLimAcc, jerkLimAcc);
        return DerivateTheWholeMovement(jerkLimitedDynamics);
    }

    private static MotionDynamics GetRoundingTimeLimitedAccelerationPhase(double accelerationTime, double maxSpeed, double roundingTime)
    {
        // Same one-level shift as above, except that the corner shape is fixed by the rounding
        // time, given as the acceleration time on both sides; only the magnitude of the speed is
        // used.
        var jerkLimitedDynamics = MotionCalculatorFunctions.AsymmetricTrapezoid(PhysicalParameter.Time, accelerationTime, PhysicalParameter.Distance, System.Math.Abs(maxSpeed), PhysicalParameter.AccelerationTime, roundingTime, roundingTime);
        return DerivateTheWholeMovement(jerkLimitedDynamics);
    }

    /// <summary>
    /// Builds new dynamics whose jerk is the given dynamics' acceleration function, moving every
    /// quantity down by one derivative.
    /// </summary>
    private static MotionDynamics DerivateTheWholeMovement(MotionDynamics jerkLimitedDynamics)
    {
        return new(true, jerkLimitedDynamics.Acceleration.Function, MotionParameter.Jerk);
    }

    /// <summary>
    /// Cube root of (8/9)·d²·(ja·jd)² / (√jd·ja + √ja·jd)². With ja = jd = j this reduces to the
    /// cube root of (2/9)·d²·j; for example, d = 9 and j = 1 give ∛18 ≈ 2.62.
    /// </summary>
    private static double GetMaximumPossibleSpeedFromJerkAndDistance(double distance, double jerkLimAcc, double jerkLimDec)
    {
        var maxSpeedWithoutJerk = System.Math.Pow(((8.0  / 9.0) * System.Math.Pow(distance, 2) * (System.Math.Pow(jerkLimAcc * jerkLimDec, 2) / System.Math.Pow((System.Math.Sqrt(jerkLimDec) * jerkLimAcc) + (System.Math.Sqrt(jerkLimAcc)) * jerkLimDec, 2))), 1.0/3);
        return maxSpeedWithoutJerk;
    }

    /// <summary>
    /// A trapezoid profile derives the time from its acceleration: Value for the acceleration
    /// phase, or the magnitude of MinValue for deceleration. A triangle profile reads the width of
    /// range 0 or range 1 directly.
    /// </summary>
    private static double GetMaxAccelerationTime(MotionDynamics dynamics, double maxSpeed, double jerkLimAcc, bool isAccelerationPhase)
    {
        bool hasTriangleJerk = ((RangedFunction)dynamics.Acceleration.Function).RangeCount == 2;
        double accelerationOfMovement = isAccelerationPhase 
            ? System.Math.Abs(dynamics.Acceleration.Value) 
            : System.Math.Abs(dynamics.Acceleration.MinValue);
        int indexForDecelerationPhaseOfMovement = !isAccelerationPhase 
            ? 1 
            : 0;

        if (!hasTriangleJerk)
        {
            return GetMaxAccelerationTimeTrapezoid(dynamics.Time, accelerationOfMovement, maxSpeed, jerkLimAcc);
        }

        return GetMaxAccTime(dynamics, indexForDecelerationPhaseOfMovement);
    }

    /// <summary>
    /// Indexes the acceleration function's ranges and falls back to 0 when the range is null.
    /// </summary>
    private static double GetMaxAccTime(MotionDynamics dynamics, int index)
    {
        var maxAccelerationTime = ((RangedFunction)dynamics.Acceleration.Function).Ranges[index];
        return maxAccelerationTime?.DefinedRangeX.Width ?? 0;
    }

    /// <summary>
    /// Returns the time to reach maxSpeed at the given acceleration, shortened when that time is
    /// half the movement time or more. For example, movement time 4, acceleration 2, speed 5 and
    /// jerk 10 give 5 / 2 = 2.5 ≥ 2, so the result becomes 2 − 2 / 10 · 2 = 1.6.
    /// </summary>
    private static double GetMaxAccelerationTimeTrapezoid(double movementTime, double acceleration, double maxSpeed, double jerkLimitation)
    {
        double maxAccelerationTime = maxSpeed / acceleration;
        if (Compare.Double.IsGreaterOrEqual(maxAccelerationTime, movementTime / 2))
        {
            maxAccelerationTime = movementTime / 2 - acceleration / jerkLimitation * 2;
        }
        return maxAccelerationTime;
    }

    private static double GetConstantTime(MotionDynamics dynamics)
    {
        if (IsTriangleProfile(dynamics)) return 0;

        var accelerationPhase = (RangedFunction)dynamics.Acceleration.Function;
        // The middle one of the three acceleration ranges is the cruise range, and its width is
        // the cruise time.
        var constantPhase     = accelerationPhase[1];
        return constantPhase.DefinedRangeX.Width;
    }

    /// <summary>
    /// Handles a move that starts at previousSpeed by shaping only the speed change |target −
    /// previous| over the whole movement time. A higher target gives an acceleration phase, and a
    /// lower target gives a mirrored deceleration phase. A NaN target counts as 0, and a change
    /// close to zero yields constant travel at the previous speed.
    /// </summary>
    public static MotionDynamics CalculateRoundingTimeForFlyingChangeover(MotionProfileMovement movement, MotionDynamics dynamics, List<MotionFunctions> functions, Dictionary<string, object> additionalValues, int signOfMovement, double previousSpeed)
    {
        var maxVelocity = double.IsNaN(movement.MaxVelocity.Value) ? 0 : movement.MaxVelocity.Value;
        var time = dynamics.Time;

        // The direction must be read before the difference is replaced by its magnitude.
        bool isMovementInReverseDirection = Compare.Double.IsLower(maxVelocity - previousSpeed, 0);
        maxVelocity = System.Math.Abs(maxVelocity - previousSpeed);

        if (MathExtensions.IsVeryCloseTo(maxVelocity, 0))
        {
            return MovementWithZeroSpeed(functions, additionalValues, signOfMovement, previousSpeed, time);
        }

        // The rounding time is capped at half of the whole movement time, because the single phase
        // fills that time.
        var roundingTime = GetMaxRoundingTime(movement.RoundingTime.Value, time);
        var dynamicsWithAcceleration = GetRoundingTimeLimitedAccelerationPhase(time, maxVelocity, roundingTime);

        var dynamicsWithPreviousSpeedAndRoundingTime = DefineRoundedMovement(
            accelerationPhase: isMovementInReverseDirection ? null : dynamicsWithAcceleration,
            decelerationPhase: isMovementInReverseDirection ? dynamicsWithAcceleration : null,
            constantTime: 0
            );

        // The shaped speed change is then shifted by previousSpeed.
        var movementWithTranslatedSpeed = GetMovementWithTranslatedSpeed(previousSpeed, dynamicsWithPreviousSpeedAndRoundingTime);

        HandleSteadyFunctions.AddFunctions(movementWithTranslatedSpeed, functions, additionalValues, signOfMovement);

        return movementWithTranslatedSpeed;
    }

    /// <summary>
    /// Jerk-limited counterpart of the rounding-time changeover. The rounding time comes from the
    /// acceleration limit and the jerk, with the whole movement time as the available acceleration
    /// time. The phase is chosen by the same rule as in the jerk-limited profile.
    /// </summary>
    public static MotionDynamics CalculateJerkForFlyingChangeover(MotionProfileMovement movement, MotionDynamics dynamics, List<MotionFunctions> functions, Dictionary<string, object> additionalValues, int signOfMovement, double previousSpeed)
    {
        var maxVelocity = double.IsNaN(movement.MaxVelocity.Value) ? 0 : movement.MaxVelocity.Value;
        var time = dynamics.Time;

        bool isMovementInReverseDirection = Compare.Double.IsLower(maxVelocity - previousSpeed, 0);
        maxVelocity = System.Math.Abs(maxVelocity - previousSpeed);

        if (MathExtensions.IsVeryCloseTo(maxVelocity, 0))
        {
            return MovementWithZeroSpeed(functions, additionalValues, signOfMovement, previousSpeed, time);
        }

        var accelerationLimitation = movement.Acceleration.IsEditable ? movement.Acceleration.Value : 999999.9;
        var jerkLimitation = movement.Jerk.Value;
        var roundingTime = GetMaximumPossibleRoundingTime(accelerationLimitation, jerkLimitation, time, maxVelocity);

        var dynamicsWithJerk = GetJerkLimitedAccelerationPhase(time, maxVelocity, jerkLimitation, accelerationLimitation, maxVelocity, roundingTime);

        var dynamicsWithPreviousSpeedAndDynamics = DefineRoundedMovement(
            accelerationPhase: isMovementInReverseDirection ? null : dynamicsWithJerk,
            decelerationPhase: isMovementInReverseDirection ? dynamicsWithJerk : null,
            0
            );

        var movementWithTranslatedSpeed = GetMovementWithTranslatedSpeed(previousSpeed, dynamicsWithPreviousSpeedAndDynamics);

        HandleSteadyFunctions.AddFunctions(movementWithTranslatedSpeed, functions, additionalValues, signOfMovement);

        return movementWithTranslatedSpeed;
    }

    /// <summary>
    /// Builds all four functions explicitly so the movement holds the previous speed for the whole
    /// time. Speed is constant at previousSpeed over [0, time], and distance is its integral from
    /// 0. Acceleration is zero, and jerk is its derivative.
    /// </summary>
    private static MotionDynamics MovementWithZeroSpeed(List<MotionFunctions> functions, Dictionary<string, object> additionalValues, int signOfMovement, double previousSpeed, double time)
    {
        RangedFunction speedFunctionWithoutJerk = new RangedFunction()
                                                      .Define(0, new ConstantFunction(previousSpeed))
                                                      .Close(time);
        var distanceFunctionWithoutJerk           = speedFunctionWithoutJerk.Integrate(0);

        RangedFunction accelerationFunctionWithoutJerk = new RangedFunction()
                                                             .Define(0, new ConstantFunction(0))
                                                             .Close(time);
        var jerkFunctionWithoutJerK                  = accelerationFunctionWithoutJerk.Derivative;
        MotionDynamics dynamicsWithJerk = new MotionDynamics(true, distanceFunctionWithoutJerk, (SteadyFunction)speedFunctionWithoutJerk, (SteadyFunction)accelerationFunctionWithoutJerk, jerkFunctionWithoutJerK);

        HandleSteadyFunctions.AddFunctions(dynamicsWithJerk, functions, additionalValues, signOfMovement);
        return dynamicsWithJerk;
    }

    /// <summary>
    /// Rebuilds the speed function range by range, translating each range by previousSpeed along y
    /// and placing the ranges end to end from x = 0. The returned dynamics is defined from speed
    /// rather than jerk.
    /// </summary>
    private static MotionDynamics GetMovementWithTranslatedSpeed(
        double previousSpeed,
        MotionDynamics dynamicsWithJerk)
    {
        var speedFunction = new RangedFunction();
        double startX     = 0;

        foreach (var range in ((RangedFunction)dynamicsWithJerk.Speed.Function).Ranges)
        {
            var translatedFunction = range.Function.Translate(0, previousSpeed);
            speedFunction.Define(startX, translatedFunction);

            startX += range.DefinedRangeX.Maximum - range.DefinedRangeX.Minimum;
        }

        speedFunction.Close(startX);

        return new MotionDynamics(true, (SteadyFunction)speedFunction, MotionParameter.Speed);
    }

}
