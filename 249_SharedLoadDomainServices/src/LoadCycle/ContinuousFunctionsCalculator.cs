using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Load.DomainModel.LoadCycle.Constants;

namespace Shared.Load.DomainServices.LoadCycle
{
    /// <summary>
    /// Methods to define the functions in rotary dynamics. Continuous functions are of kind f(t) where f was defined
    /// from time interval to double values. Note: range Y must be also defined for all functions.
    /// </summary>
    public static class ContinuousFunctionsCalculator
    {
        /// <summary>
        /// Define functions for torque, electrical torque, speed on motor shaft.
        /// </summary>
        public static SteadyFunction DefineDynamicFunctions(double motorInertia, LoadSegment dynamicsSegment, ValueRange timeRange, ContinuousFunctions functions, ModelType modelType)
        {
            // Dynamic segment functions
            SteadyFunction rotarySpeedFunction = CalculateAccelerationFunctionFromLoadSegment(dynamicsSegment.StartAcceleration, dynamicsSegment.EndAcceleration, dynamicsSegment.AccelRun, timeRange).Integrate(timeRange.Minimum);
            // The integral starts at zero at timeRange.Minimum, so shifting by StartSpeed makes
            // the speed at the segment start equal StartSpeed. Re-applying the range keeps the
            // result bounded to this segment.
            rotarySpeedFunction = rotarySpeedFunction.Translate(0, dynamicsSegment.StartSpeed).DefineRangeX(timeRange);

            // Unit conversion: from revolutions/s to rpm
            rotarySpeedFunction = rotarySpeedFunction.Scale(1, 60);

            // For a linear axis this value is a force, not a torque, and it goes to
            // ForceFunctionOnMotorShaft.
            SteadyFunction torqueFunction = GetEffectFunction(dynamicsSegment.StartEffect, dynamicsSegment.EndEffect, timeRange, (AccelerateProgressType)dynamicsSegment.AccelRun, dynamicsSegment.PauseType);
            // Electrical torque is the load effect plus the torque needed to accelerate the
            // motor's own inertia. Acceleration is in revolutions/s², so 2π converts it to rad/s².
            // Example: inertia 0.01, acceleration 10 gives 0.01 * 10 * 2π ≈ 0.628 added to
            // StartEffect.
            var initialElectricalTorque = dynamicsSegment.StartEffect + dynamicsSegment.StartAcceleration * motorInertia * 2 * Math.PI;
            var endElectricalTorque = dynamicsSegment.EndEffect + dynamicsSegment.EndAcceleration * motorInertia * 2 * Math.PI;
            SteadyFunction electricalTorqueFunction = GetEffectFunction(initialElectricalTorque, endElectricalTorque, timeRange, (AccelerateProgressType)dynamicsSegment.AccelRun, dynamicsSegment.PauseType);


            // Note: All functions at motor shaft depends on all variables in LoadSegment object that represents this
            if (modelType == ModelType.LinearModel)
                functions.ForceFunctionOnMotorShaft.Define(timeRange.Minimum, torqueFunction); // In case of linear, unit of LoadSegment torque is a force.
            else
            {
                // Only the rotary model gets speed and electrical torque functions on the motor
                // shaft. The returned speed function is defined in both cases.
                functions.TorqueFunctionOnMotorShaft.Define(timeRange.Minimum, torqueFunction);
                functions.ElectricalTorqueFunctionOnMotorShaft.Define(timeRange.Minimum, electricalTorqueFunction);
                functions.RotarySpeedFunctionOnMotorShaft.Define(timeRange.Minimum, rotarySpeedFunction);
            }

            // The returned speed is in rpm. Callers passing it to DefineGearFunctions scale it
            // further by the gear speed ratio.
            return rotarySpeedFunction;
        }

        /// <summary>
        /// Define only torque functions for new compilation system
        /// </summary>
        public static void DefineTorqueFunction(LoadSegment dynamicsSegment, ValueRange timeRange, ContinuousFunctions functions)
        {
            SteadyFunction torqueFunction = GetEffectFunction(dynamicsSegment.StartEffect, dynamicsSegment.EndEffect, timeRange, (AccelerateProgressType)dynamicsSegment.AccelRun, dynamicsSegment.PauseType);
            functions.TorqueFunctionOnMotorShaft.Define(timeRange.Minimum, torqueFunction);
        }

        public static void DefineElectricalTorqueFunction(double motorInertia, LoadSegment dynamicsSegment, ValueRange timeRange, ContinuousFunctions functions)
        {
            // This uses the same inertia term as DefineDynamicFunctions, so both paths give the
            // same electrical torque for a segment.
            var initialElectricalTorque = dynamicsSegment.StartEffect + dynamicsSegment.StartAcceleration * motorInertia * 2 * Math.PI;
            var endElectricalTorque = dynamicsSegment.EndEffect + dynamicsSegment.EndAcceleration * motorInertia * 2 * Math.PI;
            var electricalTorqueFunction = GetEffectFunction(initialElectricalTorque, endElectricalTorque, timeRange, (AccelerateProgressType)dynamicsSegment.AccelRun, dynamicsSegment.PauseType);
            functions.ElectricalTorqueFunctionOnMotorShaft.Define(timeRange.Minimum, electricalTorqueFunction);
        }

        public static SteadyFunction DefineDynamicFunctionsForSection(LoadSection section, ContinuousFunctions functions)
        {
            // Dynamic segment functions
            var rotarySpeedFunction = CalculateAccelerationFunctionFromLoadSegment(section.FirstSegment.StartAcceleration, section.FirstSegment.EndAcceleration, section.FirstSegment.AccelRun, section.FirstSegmentDuration);
            // The acceleration is built from the first segment's duration only, then widened to
            // the whole section before integrating. The section speed therefore follows the first
            // segment's slope across all of it.
            rotarySpeedFunction.DefineRangeX(section.Duration);
            rotarySpeedFunction = rotarySpeedFunction.Integrate(section.Duration.Minimum);
            rotarySpeedFunction = rotarySpeedFunction.Translate(0, section.FirstSegment.StartSpeed).DefineRangeX(section.Duration);

            // Unit conversion: from revolutions/s to rpm
            rotarySpeedFunction = rotarySpeedFunction.Scale(1, 60);
            functions.RotarySpeedFunctionOnMotorShaft.Define(section.Duration.Minimum, rotarySpeedFunction);

            return rotarySpeedFunction;
        }

        public static void DefineGearFunctions(LoadSegment dynamicsSegment, SteadyFunction rotarySpeedFunction, ValueRange timeRange, ContinuousFunctions functions, int gearIndex)
        {
            // The cast requires Gears to be a List<GearData> at runtime, and gearIndex must be
            // inside it. Otherwise the cast or the indexer throws.
            GearData gear = ((List<GearData>)dynamicsSegment.Gears)[gearIndex];

            SteadyFunction speedFunction = SpeedAtGearOutput(gear, dynamicsSegment, rotarySpeedFunction);
            speedFunction.DefineRangeX(timeRange);

            SteadyFunction torqueFunction = GetEffectFunction(
                gear.StartTorque, gear.EndTorque,
                timeRange, (AccelerateProgressType)dynamicsSegment.AccelRun, dynamicsSegment.PauseType);
            torqueFunction.DefineRangeX(timeRange);

            // Index 0 fills the gear-1 slots. Every other index, not just 1, fills the gear-2
            // slots.
            if (gearIndex == 0)
            {
                functions.SpeedFunctionAtGear1.Define(timeRange.Minimum, speedFunction);
                functions.TorqueFunctionAtGear1.Define(timeRange.Minimum, torqueFunction);
            }
            else
            {
                functions.SpeedFunctionAtGear2.Define(timeRange.Minimum, speedFunction);
                functions.TorqueFunctionAtGear2.Define(timeRange.Minimum, torqueFunction);
            }
        }

        public static void DefineMovementFunctions(LoadSegment movementSegment, ValueRange timeRange, ContinuousFunctions functions)
        {
            // Movement segment functions ( not depends on motor specification )
            SteadyFunction accelerationFunction = CalculateAccelerationFunctionFromLoadSegment(movementSegment.StartAcceleration,
                movementSegment.EndAcceleration, movementSegment.AccelRun, timeRange);
            SteadyFunction speedFunction = IntegrateAndTranslateFunction(movementSegment.StartSpeed, timeRange, accelerationFunction);
            // Location integrates the speed before it is converted to rpm, so it stays in
            // revolutions. Only SpeedFunctionAtMotionProfileScaled is in rpm.
            SteadyFunction locationFunction = IntegrateAndTranslateFunction(movementSegment.StartLocation, timeRange, speedFunction);

            // Jerk is the time derivative of acceleration. For the linear acceleration built here
            // it is constant and equals the slope factor.
            SteadyFunction jerkFunction = accelerationFunction.Derivative;

            functions.AccelerationFunctionAtMotionProfile.Define(timeRange.Minimum, accelerationFunction);
            functions.SpeedFunctionAtMotionProfile.Define(timeRange.Minimum, speedFunction);
            functions.SpeedFunctionAtMotionProfileScaled.Define(timeRange.Minimum, speedFunction.Scale(1, 60));
            functions.LocationFunctionAtMotionProfile.Define(timeRange.Minimum, locationFunction);
            functions.JerkFunctionAtMotionProfile.Define(timeRange.Minimum, jerkFunction);
        }

        public static void DefineMovementFunctionsForSection(LoadSection section, ContinuousFunctions functions)
        {
            // Movement segment functions ( not depends on motor specification )
            var accelerationFunction = CalculateAccelerationFunctionFromLoadSegment(section.FirstSegment.StartAcceleration,
                section.FirstSegment.EndAcceleration, section.FirstSegment.AccelRun, section.FirstSegmentDuration);
            var speedFunction = IntegrateAndTranslateFunction(section.FirstSegment.StartSpeed, section.FirstSegmentDuration, accelerationFunction);
            var locationFunction = IntegrateAndTranslateFunction(section.FirstSegment.StartLocation, section.FirstSegmentDuration, speedFunction);

            SteadyFunction jerkFunction = accelerationFunction.Derivative;

            // The functions are built over the first segment's duration, then their domain is
            // widened to the whole section. Jerk is derived before widening.
            accelerationFunction.DefineRangeX(section.Duration);
            speedFunction.DefineRangeX(section.Duration);
            locationFunction.DefineRangeX(section.Duration);
            jerkFunction.DefineRangeX(section.Duration);

            functions.AccelerationFunctionAtMotionProfile.Define(section.Duration.Minimum, accelerationFunction);
            functions.SpeedFunctionAtMotionProfile.Define(section.Duration.Minimum, speedFunction);
            functions.LocationFunctionAtMotionProfile.Define(section.Duration.Minimum, locationFunction);
            functions.JerkFunctionAtMotionProfile.Define(section.Duration.Minimum, jerkFunction);
        }

        public static SteadyFunction IntegrateAndTranslateFunction(double startingPoint, ValueRange timeRange, SteadyFunction baseFunction)
        {
            // Order matters. Integrate from the range start so the value there is 0, then shift by
            // startingPoint, then restrict to timeRange.
            return baseFunction.Integrate(timeRange.Minimum).Translate(0, startingPoint).DefineRangeX(timeRange);
        }

        public static SteadyFunction CalculateAccelerationFunctionFromLoadSegment(double startAcceleration, double endAcceleration,
            long accelerationType, ValueRange timeRange)
        {
            // Average fixed acceleration
            var areaSegment = timeRange.Maximum - timeRange.Minimum;
            // This is the slope of a straight line from start to end over the segment. Example: 0
            // to 10 over 2 s gives 5 per second. A zero-length range divides by zero and gives
            // infinity or NaN.
            var factor = (endAcceleration - startAcceleration) / areaSegment;

            var linearFunctionDynamicSegment = GetSpecificFunction((AccelerateProgressType)accelerationType, timeRange, factor, startAcceleration);

            return linearFunctionDynamicSegment.DefineRangeX(timeRange);
        }

        public static SteadyFunction GetEffectFunction(double startEffect, double endEffect, ValueRange timeRange,
            AccelerateProgressType accelerationType, PauseType pauseType)
        {
            // A NoStop segment with zero effect at both ends gets a flat zero function, so the
            // slope is never computed in that case.
            if (pauseType == PauseType.None && startEffect == 0 && endEffect == 0)
            {
                return new ConstantFunction(0).DefineRangeX(timeRange);
            }

            var areaSegment = timeRange.Maximum - timeRange.Minimum;
            var factor = (endEffect - startEffect) / areaSegment;
            return GetSpecificFunction(accelerationType, timeRange, factor, startEffect);
        }

        /// <summary>
        /// LoadSegment objects are defined by physical parameters. The start and end values cannot be
        /// used to define continuous functions because the type of function between the start value
        /// and the end value is undefined. This method creates a continuum in which the function satisfies the
        /// requirements.
        /// </summary>
        /// <param name="accelerationType">Indicates the type of function creation, present of LoadSegment object</param>
        /// <param name="timeRange">Interval of time in which the function f(t) will have its definition</param>
        /// <param name="factor">Average value of the function</param>
        /// <param name="startValue">Initial value of the function for the interval</param>
        private static SteadyFunction GetSpecificFunction(AccelerateProgressType accelerationType, ValueRange timeRange,
            double factor, double startValue)
        {
            // All three progress types currently give the same straight line between start and
            // end. Any other type returns null, so callers using the result would fail.
            switch (accelerationType)
            {
                case AccelerateProgressType.constant:
                case AccelerateProgressType.linear:
                case AccelerateProgressType.square:
                    return LinearFunction(timeRange, factor, startValue);
                default:
                    return default;
            }
        }

        private static double Ratio(double numerator, double denominator)
        {
            // A zero on either side gives a ratio of 0 instead of dividing by zero or reporting an
            // infinite ratio.
            if (Compare.Double.IsEqual(numerator, 0) || Compare.Double.IsEqual(denominator, 0))
                return 0;

            return Math.Abs(numerator) / Math.Abs(denominator);
        }

        /// <summary>
        /// Scale LoadSegment functions torque, speed and acceleration to the new transmission.
        /// </summary>
        /// <param name="transmissionOutput">New transmission with scale values and type or represent the gear.</param>
        /// <param name="dynamicsSegment">The old dynamics segment.</param>
        /// <param name="rotarySpeedFunction">The old speed function.</param>
        private static SteadyFunction SpeedAtGearOutput(GearData transmissionOutput, LoadSegment dynamicsSegment, SteadyFunction rotarySpeedFunction)
        {
            var speedScale = SpeedScale(transmissionOutput, dynamicsSegment);

            return rotarySpeedFunction.Scale(1, speedScale);
        }

        private static double SpeedScale(GearData gear, LoadSegment dynamicSegment)
        {
            // Magnitudes are compared at both ends, and the larger ratio scales the whole speed
            // function. If both segment speeds are zero the scale is 0.
            var scaleSpeedBegin = Ratio(gear.StartSpeed, dynamicSegment.StartSpeed);
            var scaleSpeedEnd = Ratio(gear.EndSpeed, dynamicSegment.EndSpeed);
            return Math.Max(scaleSpeedBegin, scaleSpeedEnd);
        }

        /// <summary>
        /// Creates a function that cross the points start and gets values from the range time.
        /// </summary>
        /// <param name="timeRange">Support for the function definition.</param>
        /// <param name="factor">Average linear value of the function</param>
        /// <param name="startValue">Initial value of the function</param>
        /// <returns>A linear function because it owns only one variable. f(t) = a * t where a represents the factor</returns>
        private static SteadyFunction LinearFunction(ValueRange timeRange, double factor, double startValue)
        {
            SteadyFunction linearFunction = new LinearFunction(factor);
            // This shifts the line so that it is 0 at timeRange.Minimum; the next step lifts it to
            // startValue. Example: slope 5, minimum 2 gives 5t − 10 + startValue.
            linearFunction = linearFunction.Translate(0, -linearFunction.GetValue(timeRange.Minimum));

            //Set the first point f(timeRange.Minimum) = startValue
            linearFunction = linearFunction.Translate(0, startValue);
            return linearFunction;
        }
    }
}
