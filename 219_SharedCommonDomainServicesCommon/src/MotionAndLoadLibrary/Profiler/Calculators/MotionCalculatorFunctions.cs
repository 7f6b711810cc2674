/*
 * Builds motion profiles as piecewise-constant acceleration functions from a few known motion
 * quantities. FlyingChangeOver turns two known quantities and an incoming speed into one
 * constant-acceleration segment through GetSegment. AsymmetricHalfRule and AsymmetricTrapezoid
 * first solve for a peak speed. SetAccelerationTime then derives the ramp-up and ramp-down times,
 * and one of two private builders lays out accelerate, cruise and decelerate ranges that end at
 * either a given time or a given distance. The trapezoid methods return null when the leading
 * quantity, or for a leading speed the second quantity, is not one their switches handle. A small
 * holder class pairs functions keyed by physical quantity with named extra values.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using System;
using System.Collections.Generic;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Calculators
{
    /// <summary>
    /// Stateless: every method works only on its arguments.
    /// </summary>
    public static class MotionCalculatorFunctions
    {
        #region Simple motion profiles

        /// <summary>
        /// Reduces the two given quantities to a duration and a constant acceleration starting from
        /// previousSpeed, because GetSegment receives only duration, acceleration and
        /// previousSpeed. A combination the switches don't match leaves duration and acceleration
        /// at zero and yields a zero-length segment.
        /// </summary>
        public static MotionDynamics FlyingChangeOver(PhysicalParameter parameter1, double parameter1Value, PhysicalParameter parameter2,
            double parameter2Value, double previousSpeed)
        {
            var duration = 0.0;
            var distance = 0.0;
            var deltaSpeed = 0.0;
            var acceleration = 0.0;
            switch (parameter1)
            {
                case PhysicalParameter.Time:
                    duration = parameter1Value;
                    switch (parameter2)
                    {
                        case PhysicalParameter.Distance:
                            distance = parameter2Value;
                            // From d = v0·t + a·t²/2. Example: t = 2, d = 6, v0 = 2 gives a = 2·(6
                            // − 4)/4 = 1.
                            acceleration = 2 * (distance - previousSpeed * duration) / (duration * duration);
                            deltaSpeed = acceleration * duration;
                            break;
                        case PhysicalParameter.Speed:
                            deltaSpeed = parameter2Value - previousSpeed;
                            acceleration = deltaSpeed / duration;
                            distance = acceleration / 2 * (duration * duration) + previousSpeed * duration;
                            break;
                        case PhysicalParameter.Acceleration:
                            acceleration = parameter2Value;
                            deltaSpeed = acceleration * duration;
                            distance = duration * duration * acceleration / 2 + previousSpeed * duration;
                            break;
                        case PhysicalParameter.Deceleration:
                            // The deceleration arrives as a positive magnitude and only its sign
                            // is flipped; duration is already the given time, which is all
                            // GetSegment needs besides the acceleration.
                            acceleration = -parameter2Value;
                            break;
                    }
                    break;
                case PhysicalParameter.Distance:
                    distance = parameter1Value;
                    switch (parameter2)
                    {
                        case PhysicalParameter.Speed:
                            deltaSpeed = parameter2Value - previousSpeed;
                            // Under constant acceleration the mean speed is v0 + Δv/2, so the time
                            // is the distance over that mean. Example: v0 = 2, target 4, d = 6
                            // gives t = 6/3 = 2, and then a = 2·(6 − 4)/4 = 1.
                            duration = distance / (0.5 * deltaSpeed + previousSpeed);
                            acceleration = 2 * (distance - previousSpeed * duration) / (duration * duration);
                            break;
                        case PhysicalParameter.Acceleration:
                            acceleration = parameter2Value;
                            // The two roots of a·t²/2 + v0·t − d = 0; the square root is NaN when
                            // v0² + 2·d·a is negative, which happens when a negative acceleration
                            // stops the motion before d is reached.
                            var acceleration1 = (-previousSpeed - System.Math.Sqrt(previousSpeed * previousSpeed + 2 * distance * acceleration)) / acceleration;
                            
                            var acceleration2 = (-previousSpeed + System.Math.Sqrt(previousSpeed * previousSpeed + 2 * distance * acceleration)) / acceleration;
                            
                            
                            // Solves d = v0·t + a·t²/2 for t; with a = 0 the motion is pure
                            // cruise, so t = d/v0. Otherwise the smaller non-negative root is taken.
                            // Example: v0 = 1, a = 2, d = 2 gives roots (-1 ± 3)/2, so -2 and 1, and
                            // the duration is 1.
                            duration = acceleration.Equals(0.0) ? distance / previousSpeed : acceleration1 < 0 ? acceleration2 : acceleration2 < 0 ? acceleration1 : System.Math.Min(acceleration1, acceleration2);
                            deltaSpeed = acceleration * duration;
                            break;

                    }
                    break;
                case PhysicalParameter.Speed:
                    deltaSpeed = parameter1Value - previousSpeed;
                    switch (parameter2)
                    {
                        case PhysicalParameter.Acceleration:
                            acceleration = parameter2Value;
                            // Example: v0 = 1, target 5, a = 2 gives t = 2 and a distance of 4 + 2
                            // = 6.
                            duration = deltaSpeed / acceleration;
                            distance = duration * duration * acceleration / 2 + previousSpeed * duration;
                            break;
                        case PhysicalParameter.Deceleration:
                            acceleration = -parameter2Value;
                            // Abs keeps the time positive whichever way the speed changes.
                            // Example: v0 = 5, target 1, deceleration 2 gives Δv = −4, a = −2, t =
                            // 2.
                            duration = System.Math.Abs(deltaSpeed / acceleration);
                            break;

                    }
                    break;
            }
            return GetSegment(duration, acceleration, previousSpeed);
        }

        /// <summary>
        /// Turns a duration and a constant acceleration into a full MotionDynamics by integrating
        /// twice, and starts the speed curve from the incoming speed.
        /// </summary>
        internal static MotionDynamics GetSegment(double duration, double acceleration, double previousSpeed)
        {
            // The range is closed at |duration|, so a negative duration still gives a range that
            // ends at a non-negative time.
            var accelerationFunction = new RangedFunction().Define(0, new ConstantFunction(acceleration)).Close(System.Math.Abs(duration));
            // Integrating the acceleration from 0 gives the speed gained; Translate(0,
            // previousSpeed) adds the entry speed on top before the range is closed.
            var speedFunction = new RangedFunction().Define(0, accelerationFunction.Integrate(0).Translate(0, previousSpeed))
                .Close(System.Math.Abs(duration));
            // Distance is the integral of speed from 0, so each segment's distance starts at zero
            // regardless of earlier segments.
            var distanceFunction = speedFunction.Integrate(0);
            var derivFunction = accelerationFunction.Derivative;
            return new MotionDynamics(true, distanceFunction, speedFunction, accelerationFunction, derivFunction);
        }
       #endregion
        
        #region Asymmetric profile calculations
        /// <summary>
        /// Calculates the remaining motion parameters if one motion parameter and acceleration profile are given
        /// </summary>
        /// <param name="parameter1">First motion parameter (Time, distance, speed)</param>
        /// <param name="parameter1Value">Value of the motion parameter</param>
        /// <param name="acceleration">Acceleration value</param>
        /// <param name="deceleration">Deceleration value</param>
        /// <returns>Motion profile</returns>
        public static MotionDynamics AsymmetricHalfRule(PhysicalParameter parameter1, double parameter1Value, double acceleration, double deceleration)
        {
            double speed;
            var accelerationTime = 0.0;
            var decelerationTime = 0.0;
            double time;
            switch (parameter1)
            {
                // Half rule: there is no cruise phase, so the profile is a triangle that ramps up
                // at acceleration and straight down at deceleration.
                case PhysicalParameter.Time:
                    time = parameter1Value;
                    // With t = v/a + v/d, solving for v gives v = a·d/(a + d)·t. Example: a = d =
                    // 2, t = 4 gives v = 4, with 2 s up and 2 s down.
                    speed = acceleration * deceleration / (acceleration + deceleration) * time;
                    SetAccelerationTime(speed, PhysicalParameter.Acceleration, acceleration, deceleration, ref accelerationTime, ref decelerationTime);
                    return AsymmetricTrapezoidTimeSpeed(time, speed, accelerationTime, decelerationTime);
                case PhysicalParameter.Distance:
                    var distance = parameter1Value;
                    // From distance = v²/(2a) + v²/(2d). Example: a = d = 2, distance 8 gives v =
                    // √16 = 4, with 2 s up and 2 s down covering 4 + 4 = 8.
                    speed = System.Math.Sqrt(2 * acceleration * deceleration * distance / (acceleration + deceleration));
                    SetAccelerationTime(speed, PhysicalParameter.Acceleration, acceleration, deceleration, ref accelerationTime, ref decelerationTime);
                    return AsymmetricTrapezoidSpeedDistance(speed, distance, accelerationTime, decelerationTime);
                case PhysicalParameter.Speed:
                    speed = parameter1Value;
                    SetAccelerationTime(speed, PhysicalParameter.Acceleration, acceleration, deceleration, ref accelerationTime, ref decelerationTime);
                    // The total time is the sum of the ramps, so the time-based builder gets no
                    // cruise phase.
                    time = accelerationTime + decelerationTime;
                    return AsymmetricTrapezoidTimeSpeed(time, speed, accelerationTime, decelerationTime);
            }
            // Any other leading quantity has no half-rule form.
            return null;
        }

        /// <summary>
        /// Calculates the profile for a given PTP device with asymmetric acceleration given
        /// two motion parameters and trajectory values
        /// </summary>
        /// <param name="parameter1">First parameter</param>
        /// <param name="parameter1Value">Value of the first parameter</param>
        /// <param name="parameter2">Second parameter</param>
        /// <param name="parameter2Value">Value of second parameter</param>
        /// <param name="parameter34Type">Parameter 3 and 4</param>
        /// <param name="parameter3Value">Parameter 3 Value</param>
        /// <param name="parameter4Value">Parameter 4 Value</param>
        /// <returns>A valid motion profile or null, if no valid parameter combination is found</returns>
        public static MotionDynamics AsymmetricTrapezoid(PhysicalParameter parameter1,
            double parameter1Value, PhysicalParameter parameter2, double parameter2Value, PhysicalParameter parameter34Type, double parameter3Value,
            double parameter4Value)
        {
            var speed = 0.0;
            double time, distance;
            var accelerationTime = 0.0;
            var decelerationTime = 0.0;
            // Each branch settles the peak speed first, and then the ramp times from
            // parameter34Type: as rates (Acceleration) or as durations (AccelerationTime). When
            // the time is known, the time-based builder is used; otherwise the distance-based one
            // is.
            switch (parameter1)
            {
                case PhysicalParameter.Time:
                    time = parameter1Value;
                    switch (parameter2)
                    {
                        case PhysicalParameter.Distance:
                            distance = parameter2Value;
                            switch (parameter34Type)
                            {
                                case PhysicalParameter.Acceleration:
                                    var term1 = 1 / parameter3Value + 1 / parameter4Value;
                                    // A trapezoid covers d = v·t − v²/2·(1/a + 1/d), and this is
                                    // the smaller root of that quadratic. Example: a = d = 1, t =
                                    // 4, d = 3 gives term1 = 2 and v = (4 − 2)/2 = 1, which means
                                    // 1 s up, 2 s cruise and 1 s down.
                                    speed = (time - System.Math.Sqrt(time * time - 2 * term1 * distance)) / term1;
                                    // A negative discriminant gives NaN, meaning the distance
                                    // can't be covered in that time with a cruise phase; the speed
                                    // then falls back to the half-rule triangle for the given
                                    // time.
                                    if (double.IsNaN(speed))
                                        speed = AsymmetricHalfRule(PhysicalParameter.Time, time, parameter3Value, parameter4Value).Speed.Value;
                                    break;
                                case PhysicalParameter.AccelerationTime:
                                    // With fixed ramp durations, d = v·(t − (tA + tD)/2). Example:
                                    // t = 4, tA = tD = 1, d = 3 gives v = 3/3 = 1.
                                    speed = distance / (time - ((parameter3Value + parameter4Value) / 2));
                                    break;
                            }
                            break;
                        case PhysicalParameter.Speed:
                            speed = parameter2Value;
                            break;
                    }
                    // When parameter2 is neither Distance nor Speed, speed is still 0 at this
                    // point.
                    SetAccelerationTime(speed, parameter34Type, parameter3Value, parameter4Value, ref accelerationTime, ref decelerationTime);
                    return AsymmetricTrapezoidTimeSpeed(time, speed, accelerationTime, decelerationTime);
                case PhysicalParameter.Speed:
                    speed = parameter1Value;
                    switch (parameter2)
                    {
                        case PhysicalParameter.Time:
                            time = parameter2Value;
                            SetAccelerationTime(speed, parameter34Type, parameter3Value, parameter4Value, ref accelerationTime, ref decelerationTime);
                            return AsymmetricTrapezoidTimeSpeed(time, speed, accelerationTime, decelerationTime);
                        case PhysicalParameter.Distance:
                            distance = parameter2Value;
                            SetAccelerationTime(speed, parameter34Type, parameter3Value, parameter4Value, ref accelerationTime, ref decelerationTime);
                            return AsymmetricTrapezoidSpeedDistance(speed, distance, accelerationTime, decelerationTime);
                    }
                    // A given speed paired with anything other than time or distance falls through
                    // to the null return.
                    break;
                case PhysicalParameter.Distance:
                    distance = parameter1Value;
                    switch (parameter2)
                    {
                        case PhysicalParameter.Time:
                            time = parameter2Value;
                            switch (parameter34Type)
                            {
                                case PhysicalParameter.Acceleration:
                                    var term1 = 1 / parameter3Value + 1 / parameter4Value;
                                    // Same quadratic and NaN fallback as for a given time and
                                    // distance, with the two inputs in the other order.
                                    speed = (time - System.Math.Sqrt(time * time - 2 * term1 * distance)) / term1;
                                    if (double.IsNaN(speed))
                                        speed = AsymmetricHalfRule(PhysicalParameter.Time, time, parameter3Value, parameter4Value).Speed.Value;
                                    break;
                                case PhysicalParameter.AccelerationTime:
                                    speed = distance / (time - ((parameter3Value + parameter4Value) / 2));
                                    break;
                            }
                            break;
                        case PhysicalParameter.Speed:
                            speed = parameter2Value;
                            break;
                    }
                    // The distance-based builder decides on its own whether a cruise phase is
                    // needed or whether the ramps must shrink.
                    SetAccelerationTime(speed, parameter34Type, parameter3Value, parameter4Value, ref accelerationTime, ref decelerationTime);
                    return AsymmetricTrapezoidSpeedDistance(speed, distance, accelerationTime, decelerationTime);
            }
            return null;
        }

        
        /// <summary>
        /// Lays out accelerate, optional cruise and decelerate ranges that end exactly at time.
        /// </summary>
        private static MotionDynamics AsymmetricTrapezoidTimeSpeed(double time, double speed, double accelerationTime, double decelerationTime)
        {
            // If the ramps can't fit in time (compared with tolerance), both are forced to time/2,
            // and the peak speed is then reached in half the time, which gives a steeper symmetric
            // triangle.
            if (Siemens.Sizer.Significance.Compare.Double.IsGreater(accelerationTime + decelerationTime, time))
            {
                accelerationTime = decelerationTime = time / 2;
            }
            // Example: time 4, speed 1, tA = tD = 1 gives a cruise of 2, with an acceleration of 1
            // on [0,1], 0 on [1,3] and −1 on [3,4].
            var constantTime = time - (accelerationTime + decelerationTime);
            var aRangedFunction = new RangedFunction();
            var acceleration = speed / accelerationTime;
            aRangedFunction.Define(0, new ConstantFunction(acceleration));
            // A zero-acceleration range is added only for a real cruise, so a triangle has no
            // empty middle range.
            if (Siemens.Sizer.Significance.Compare.Double.IsGreater(constantTime, 0))
            {
                aRangedFunction.Define(accelerationTime, new ConstantFunction(0));
            }
            var deceleration = -speed / decelerationTime;
            // The deceleration starts after the ramp-up and any cruise; when there is no cruise it
            // directly replaces the ramp-up at accelerationTime.
            aRangedFunction.Define(accelerationTime + constantTime, new ConstantFunction(deceleration));
            aRangedFunction.Close(time);

            // The dynamics are built from the acceleration function alone, so speed and distance
            // come from it.
            return new MotionDynamics(true, aRangedFunction, MotionParameter.Acceleration);
        }

        /// <summary>
        /// Tries the pure up-and-down triangle to the target speed first, and then compares the
        /// distance it covers with the requested distance.
        /// </summary>
        private static MotionDynamics AsymmetricTrapezoidSpeedDistance(double speed, double distance, double accelerationTime, double decelerationTime)
        {
            var acceleration = speed / accelerationTime;
            var deceleration = -speed / decelerationTime;
            var aRangedFunction =
                new RangedFunction().Define(0, new ConstantFunction(acceleration)).Define(accelerationTime, new ConstantFunction(deceleration))
                    .Close(accelerationTime + decelerationTime);
            var motionDynamics = new MotionDynamics(true, aRangedFunction, MotionParameter.Acceleration);
            // The triangle's distance at its end. Example: speed 2, tA = tD = 1 gives 2.
            var distanceAtTargetVelocity = motionDynamics.Distance.GetY(accelerationTime + decelerationTime);
            var distanceRatio = distanceAtTargetVelocity / distance;
            // Too short a distance: a cruise at the target speed fills the rest, while ratios very
            // close to 1 keep the triangle unchanged.
            if (distanceRatio < 1 && !MathExtensions.IsVeryCloseTo(distanceRatio, 1))
            {
                // Example: a triangle distance of 2, a target of 6 and a speed of 2 give a cruise
                // of 2 s.
                var timeAtConstantSpeed = (distance - distanceAtTargetVelocity) / speed;
                aRangedFunction =
                    new RangedFunction().Define(0, new ConstantFunction(acceleration)).Define(accelerationTime, new ConstantFunction(0))
                        .Define(accelerationTime + timeAtConstantSpeed, new ConstantFunction(deceleration)).Close(accelerationTime + timeAtConstantSpeed + decelerationTime);
            }
            else if(distanceRatio > 1)
            {
                // Too long a distance: the triangle's distance curve is scaled with factors 1 and
                // distance/distanceAtTargetVelocity, and the dynamics are rebuilt from that
                // distance so the acceleration matches the shorter move. Example: a triangle
                // distance of 2 and a target of 1 give a factor of 0.5.
                var distanceMoved = motionDynamics.Distance.Function.Scale(1, distance / distanceAtTargetVelocity);
                motionDynamics = new MotionDynamics(true, distanceMoved, MotionParameter.Distance);
                aRangedFunction = motionDynamics.Acceleration.Function as RangedFunction;
            }
            // Whichever branch ran, the result is rebuilt from the final acceleration function.
            return new MotionDynamics(true, aRangedFunction, MotionParameter.Acceleration);
        }

        /// <summary>
        /// Fills the ramp durations from either rates or direct durations; any other
        /// parameter34Type leaves both refs as the caller set them, which is 0 in every caller
        /// shown.
        /// </summary>
        private static void SetAccelerationTime(double speed, PhysicalParameter parameter34Type, double parameter3Value, double parameter4Value, ref double accelerationTime, ref double decelerationTime)
        {
            switch (parameter34Type)
            {
                // Time to reach speed at a constant rate. Example: speed 2, acceleration 4 gives
                // 0.5 s.
                case PhysicalParameter.Acceleration:
                    accelerationTime = speed / parameter3Value;
                    decelerationTime = speed / parameter4Value;
                    break;
                case PhysicalParameter.AccelerationTime:
                    accelerationTime = parameter3Value;
                    decelerationTime = parameter4Value;
                    break;
            }
        }
        #endregion        
    }

    /// <summary>
    /// A class, to hold the calculation results of a motion calculation succeeded
    /// </summary>
    public class MotionFunctions
    {
        /// <summary>
        /// One function for each physical quantity; the key type decides which quantities can
        /// appear.
        /// </summary>
        public Dictionary<Physical, SteadyFunction> SteadyFunctions { get; set; }

        /// <summary>
        /// Free-form named results that don't fit a function.
        /// </summary>
        public Dictionary<string, object> AdditionalValues { get; set; }
        /// <summary>
        /// Leaves both dictionaries null until they are assigned.
        /// </summary>
        public MotionFunctions() { }
        public MotionFunctions(Dictionary<Physical, SteadyFunction> steadyFunctions, Dictionary<string, object> additionalValues)
        {
            SteadyFunctions = steadyFunctions;
            AdditionalValues = additionalValues;
        }
    }
}
