/*
 * Holds shared segment rules used by the mechanism calculators. These cover splitting a segment
 * where its effect changes sign, static effects and pause overrides, the direction of movement,
 * unit conversion between rad and rotations, copying kinetic results, and applying efficiency.
 * Efficiency is multiplied in when a segment end is regenerative and divided in when it is
 * motoring. The sign decisions in SetIfSegmentIsRegenerative and the split point from
 * SplitSegmentIfNecessary determine which segment ends receive which treatment. All methods except
 * the split and the unit conversions change the passed segment in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Load.DomainModel.LoadCycle.Constants;
using Shared.Load.DomainServices.LoadCycle;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators
{
    internal static class CalculatorHelper
    {
        /// <summary>
        /// Returns two clones split at the effect's first zero crossing, or null when no split
        /// applies, so callers must check for null.
        /// </summary>
        internal static List<LoadSegment> SplitSegmentIfNecessary(LoadSegment segment, double efficiency)
        {
            // A split needs efficiency below 1, AccelRun equal to 1, and start and end effects
            // with strictly opposite signs. A zero at either end gives a sign product of 0, so no
            // split happens.
            if (Compare.Double.IsLower(efficiency, 1) && segment.AccelRun == 1
                                               && Math.Sign(segment.StartEffect) * Math.Sign(segment.EndEffect) == -1)
            {
                const double MINIMUM_VALUE = 0;

                ValueRange duration = new ValueRange(MINIMUM_VALUE, segment.Duration);

                // Create the function for the effects
                SteadyFunction effectFunction = ContinuousFunctionsCalculator.GetEffectFunction(segment.StartEffect,
                    segment.EndEffect,
                    duration,
                    (AccelerateProgressType)segment.AccelRun,
                    segment.PauseType);

                // The first root of the effect function within the duration becomes the split
                // time.
                var zeropoint = effectFunction.Resolve(MINIMUM_VALUE, duration).First().X;

                // Create the function for the static effects
                SteadyFunction staticeffectFunction = ContinuousFunctionsCalculator.GetEffectFunction(segment.StartEffectStatic,
                    segment.EndEffectStatic,
                    duration,
                    (AccelerateProgressType)segment.AccelRun,
                    segment.PauseType);

                ContinuousFunctions functions = new ContinuousFunctions();
                // Acceleration, speed and location functions are rebuilt over the same duration so
                // that the kinematic values at the split time can be read from them.
                ContinuousFunctionsCalculator.DefineMovementFunctions(segment, duration, functions);

                functions.AccelerationFunctionAtMotionProfile.Close(duration.Maximum);
                functions.SpeedFunctionAtMotionProfile.Close(duration.Maximum);
                functions.LocationFunctionAtMotionProfile.Close(duration.Maximum);

                // Clone the loadSegment
                var firstSegmentSplit = segment.Clone();
                // Both parts begin as full copies. Only the fields set below differ from the
                // original.
                var secondSegmentSplit = segment.Clone();

                firstSegmentSplit.Duration = zeropoint;
                // The durations add up to the original. For example, a 2 s segment with its zero
                // at 0.8 s becomes 0.8 s and 1.2 s.
                secondSegmentSplit.Duration = segment.Duration - zeropoint;

                // Calculate the new split segment
                firstSegmentSplit.StartEffect = (effectFunction.GetValue(MINIMUM_VALUE)).SnapToZero();
                
                // The split value is shared, so the first part's end equals the second part's
                // start, and each part keeps a single sign of effect.
                secondSegmentSplit.StartEffect = firstSegmentSplit.EndEffect = (effectFunction.GetValue(zeropoint)).SnapToZero();
                secondSegmentSplit.EndEffect = (effectFunction.GetValue(duration.Maximum)).SnapToZero();

                firstSegmentSplit.StartEffectStatic = (staticeffectFunction.GetValue(MINIMUM_VALUE)).SnapToZero();
                
                secondSegmentSplit.StartEffectStatic = firstSegmentSplit.EndEffectStatic = (staticeffectFunction.GetValue(zeropoint)).SnapToZero();
                secondSegmentSplit.EndEffectStatic = (staticeffectFunction.GetValue(duration.Maximum)).SnapToZero();

                firstSegmentSplit.StartAcceleration = (functions.AccelerationFunctionAtMotionProfile.GetValue(MINIMUM_VALUE)).SnapToZero();
                
                secondSegmentSplit.StartAcceleration = firstSegmentSplit.EndAcceleration = (functions.AccelerationFunctionAtMotionProfile.GetValue(zeropoint)).SnapToZero();
                secondSegmentSplit.EndAcceleration = (functions.AccelerationFunctionAtMotionProfile.GetValue(duration.Maximum)).SnapToZero();

                firstSegmentSplit.StartSpeed = (functions.SpeedFunctionAtMotionProfile.GetValue(MINIMUM_VALUE)).SnapToZero();
                
                secondSegmentSplit.StartSpeed = firstSegmentSplit.EndSpeed = (functions.SpeedFunctionAtMotionProfile.GetValue(zeropoint)).SnapToZero();
                secondSegmentSplit.EndSpeed = (functions.SpeedFunctionAtMotionProfile.GetValue(duration.Maximum)).SnapToZero();

                firstSegmentSplit.StartLocation = (functions.LocationFunctionAtMotionProfile.GetValue(MINIMUM_VALUE)).SnapToZero();
                
                secondSegmentSplit.StartLocation = firstSegmentSplit.EndLocation = (functions.LocationFunctionAtMotionProfile.GetValue(zeropoint)).SnapToZero();
                secondSegmentSplit.EndLocation = (functions.LocationFunctionAtMotionProfile.GetValue(duration.Maximum)).SnapToZero();

                // Only the first part is marked, which lets later code tell the two halves apart.
                firstSegmentSplit.FirstSplitForEfficiency = true;

                return new List<LoadSegment> { firstSegmentSplit, secondSegmentSplit };
            }

            return null;
        }

        /// <summary>
        /// Sets the static effects from the pause type, or from gravity plus friction for motion,
        /// and returns the same instance.
        /// </summary>
        public static LoadSegment CalculateStaticEffects(LoadSegment loadSegment)
        {
            // A holding pause keeps only the gravity that friction cannot hold, using the values
            // without efficiency. Gravity −5 with friction 2 gives −5 − (−1)·2 = −3, and gravity 1
            // with friction 3 gives 0.
            if (loadSegment.TypeOfMovement == MovementType.PauseTime && loadSegment.PauseType == PauseType.Holding)
            {
                loadSegment.StartEffectStatic = 0;
                loadSegment.EndEffectStatic = 0;

                if (Math.Abs(loadSegment.StartEffectGravityWithoutEfficiency) >
                    Math.Abs(loadSegment.StartEffectFrictionWithoutEfficiency))
                {
                    loadSegment.StartEffectStatic = loadSegment.StartEffectGravityWithoutEfficiency -
                                                    Math.Sign(loadSegment.StartEffectGravityWithoutEfficiency) *
                                                    Math.Abs(loadSegment.StartEffectFrictionWithoutEfficiency);
                }

                if (Math.Abs(loadSegment.EndEffectGravityWithoutEfficiency) >
                    Math.Abs(loadSegment.EndEffectFrictionWithoutEfficiency))
                {
                    loadSegment.EndEffectStatic = loadSegment.EndEffectGravityWithoutEfficiency -
                                                  Math.Sign(loadSegment.EndEffectGravityWithoutEfficiency) *
                                                  Math.Abs(loadSegment.EndEffectFrictionWithoutEfficiency);
                }
            }
            else if (loadSegment.TypeOfMovement == MovementType.PauseTime && loadSegment.PauseType == PauseType.TorqueOff)
            {
                loadSegment.StartEffectStatic = 0;
                loadSegment.EndEffectStatic = 0;
            }
            else
            {
                // Moving segments sum the efficiency-adjusted gravity and friction effects.
                loadSegment.StartEffectStatic = loadSegment.StartEffectGravity + loadSegment.StartEffectFriction;
                loadSegment.EndEffectStatic = loadSegment.EndEffectGravity + loadSegment.EndEffectFriction;
            }

            return loadSegment;
        }

        /// <summary>
        /// This runs after the effects are calculated and overrides them for pauses only. Holding
        /// uses the static effect, torque-off uses 0, and any other pause type or motion is left
        /// unchanged.
        /// </summary>
        public static LoadSegment AdjustEffectsAccordingToPauseTime(LoadSegment loadSegment)
        {
            if (loadSegment.TypeOfMovement == MovementType.PauseTime)
            {
                if (loadSegment.PauseType == PauseType.Holding)
                {
                    loadSegment.StartEffect = loadSegment.StartEffectStatic;
                    loadSegment.EndEffect = loadSegment.EndEffectStatic;
                }
                else if (loadSegment.PauseType == PauseType.TorqueOff)
                {
                    loadSegment.StartEffect = 0;
                    loadSegment.EndEffect = 0;
                }
            }

            return loadSegment;
        }

        /// <summary>
        /// Returns +1 or −1, never 0.
        /// </summary>
        public static int GetSignOfMovement(LoadSegment segment)
        {
            // Locations that compare equal, as in pauses, take the direction from IsBackWard, and
            // only IsBackWard == false yields +1.
            if (Compare.Double.IsEqual(segment.EndLocation, segment.StartLocation))
            {
                if(segment.IsBackWard == false)
                    return 1;

                return -1;
            }

            // Otherwise the direction is +1 when the end location is at or beyond the start
            // location.
            if (Compare.Double.IsGreaterOrEqual(segment.EndLocation, segment.StartLocation))
                return 1;

            return -1;
        }

        /// <summary>
        /// Copies only the inertia, regenerative flags, effect fields and total efficiency from
        /// sourceSegmentList[j]. Timing, speed and location stay as they are, and j must be a valid
        /// index.
        /// </summary>
        public static void CopySegmentKineticData(LoadSegment segment, List<LoadSegment> sourceSegmentList, int j)
        {
            segment.MaxInertia = sourceSegmentList[j].MaxInertia;
            segment.IsStartRegenerative = sourceSegmentList[j].IsStartRegenerative;
            segment.IsEndRegenerative = sourceSegmentList[j].IsEndRegenerative;
            segment.StartEffect = sourceSegmentList[j].StartEffect;
            segment.EndEffect = sourceSegmentList[j].EndEffect;
            segment.StartEffectGravity = sourceSegmentList[j].StartEffectGravity;
            segment.EndEffectGravity = sourceSegmentList[j].EndEffectGravity;
            segment.StartEffectFriction = sourceSegmentList[j].StartEffectFriction;
            segment.EndEffectFriction = sourceSegmentList[j].EndEffectFriction;
            segment.StartEffectStatic = sourceSegmentList[j].StartEffectStatic;
            segment.EndEffectStatic = sourceSegmentList[j].EndEffectStatic;
            segment.StartEffectGravityRegenerative = sourceSegmentList[j].StartEffectGravityRegenerative;
            segment.EndEffectGravityRegenerative = sourceSegmentList[j].EndEffectGravityRegenerative;
            segment.StartEffectFrictionRegenerative = sourceSegmentList[j].StartEffectFrictionRegenerative;
            segment.EndEffectFrictionRegenerative = sourceSegmentList[j].EndEffectFrictionRegenerative;
            segment.StartEffectGravityWithoutEfficiency = sourceSegmentList[j].StartEffectGravityWithoutEfficiency;
            segment.EndEffectGravityWithoutEfficiency = sourceSegmentList[j].EndEffectGravityWithoutEfficiency;
            segment.StartEffectFrictionWithoutEfficiency = sourceSegmentList[j].StartEffectFrictionWithoutEfficiency;
            segment.EndEffectFrictionWithoutEfficiency = sourceSegmentList[j].EndEffectFrictionWithoutEfficiency;
            segment.TotalEfficiency = sourceSegmentList[j].TotalEfficiency;
        }

        /// <summary>
        /// Converts speeds and accelerations of every segment on load.Clone() and returns that
        /// clone. Locations are not converted.
        /// </summary>
        public static Load.DomainModel.LoadCycle.DomainObjects.Load ConvertRadianToRotation(Load.DomainModel.LoadCycle.DomainObjects.Load load)
        {
            var otherLoad = load.Clone();
            foreach (LoadSegment loadSegment in otherLoad.LoadSegments)
            {
                loadSegment.StartAcceleration = loadSegment.StartAcceleration.RadianToRotation();
                loadSegment.EndAcceleration = loadSegment.EndAcceleration.RadianToRotation();
                loadSegment.StartSpeed = loadSegment.StartSpeed.RadianToRotation();
                loadSegment.EndSpeed = loadSegment.EndSpeed.RadianToRotation();
            }

            return otherLoad;
        }

        /// <summary>
        /// This is the inverse of ConvertRadianToRotation, applied to the same four fields.
        /// </summary>
        public static Load.DomainModel.LoadCycle.DomainObjects.Load ConvertRotationToRadian(Load.DomainModel.LoadCycle.DomainObjects.Load load)
        {
            var otherLoad = load.Clone();
            foreach (LoadSegment loadSegment in otherLoad.LoadSegments)
            {
                loadSegment.StartAcceleration = loadSegment.StartAcceleration.RotationToRadian();
                loadSegment.EndAcceleration = loadSegment.EndAcceleration.RotationToRadian();
                loadSegment.StartSpeed = loadSegment.StartSpeed.RotationToRadian();
                loadSegment.EndSpeed = loadSegment.EndSpeed.RotationToRadian();
            }

            return otherLoad;
        }

        /// <summary>
        /// Each flag is the XOR of "effect opposes movement" and "speed opposes movement". Moving
        /// +1 with StartEffect −3 and StartSpeed +2 gives true XOR false, so the start is
        /// regenerative. With StartSpeed −2 it is not.
        /// </summary>
        public static void SetIfSegmentIsRegenerative(LoadSegment segment)
        {
            int signOfMovement = GetSignOfMovement(segment);

            // Math.Sign of 0 is 0, so a zero effect or speed never counts as opposing the
            // movement.
            bool IsStartRegenerative = (Math.Sign(segment.StartEffect) == -1 * signOfMovement);
            bool IsStartSpeedPositive = (Math.Sign(segment.StartSpeed) == -1 * signOfMovement);
            bool IsEndSpeedPositive = (Math.Sign(segment.EndSpeed) == -1 * signOfMovement);
            bool IsEndRegenerative = (Math.Sign(segment.EndEffect) == -1 * signOfMovement);

            segment.IsStartRegenerative = (IsStartRegenerative ^ IsStartSpeedPositive);
            segment.IsEndRegenerative = (IsEndRegenerative ^ IsEndSpeedPositive);
        }

        /// <summary>
        /// If any effect or speed is NaN, the segment is left unchanged, including its efficiency
        /// flags and TotalEfficiency.
        /// </summary>
        public static void ApplyEfficiency(double efficiency, LoadSegment segment, int signOfMovement)
        {
            if (double.IsNaN(segment.StartEffect) ||
                double.IsNaN(segment.EndEffect) ||
                double.IsNaN(segment.StartSpeed) ||
                double.IsNaN(segment.EndSpeed))
            {
                return;
            }

            if (segment.TypeOfMovement == MovementType.PauseTime)
            {
                ApplyEfficiencyOnPauseSegment(efficiency, segment, signOfMovement);
            }
            else
            {
                ApplyEfficiencyOnSegment(efficiency, segment);
            }
        }

        /// <summary>
        /// This path overwrites both regenerative flags before scaling.
        /// </summary>
        private static void ApplyEfficiencyOnSegment(double efficiency, LoadSegment segment)
        {
            /*
             * Negative sign of traveling speed means that the effective mechanism power input is negative.
             * Positive sign of traveling speed means that the effective mechanism power output is positive.
            */
            SetIfSegmentIsRegenerative(segment);

            // Regenerative ends shrink and motoring ends grow. With η 0.8, a motoring 10 becomes
            // 12.5 and a regenerative −10 becomes −8.
            if (segment.IsStartRegenerative)
            {
                segment.StartEffect *= efficiency;
                segment.StartEffectStatic *= efficiency;
                segment.StartEffectGravity *= efficiency;
                segment.StartEffectFriction *= efficiency;
            }
            else
            {
                segment.StartEffect /= efficiency;
                segment.StartEffectStatic /= efficiency;
                segment.StartEffectGravity /= efficiency;
                segment.StartEffectFriction /= efficiency;
            }

            if (segment.IsEndRegenerative)
            {
                segment.EndEffect *= efficiency;
                segment.EndEffectStatic *= efficiency;
                segment.EndEffectGravity *= efficiency;
                segment.EndEffectFriction *= efficiency;
            }
            else
            {
                segment.EndEffect /= efficiency;
                segment.EndEffectStatic /= efficiency;
                segment.EndEffectGravity /= efficiency;
                segment.EndEffectFriction /= efficiency;
            }

            // The regenerative variants are always multiplied, whatever the flags.
            segment.StartEffectGravityRegenerative *= efficiency;
            segment.StartEffectFrictionRegenerative *= efficiency;
            segment.EndEffectGravityRegenerative *= efficiency;
            segment.EndEffectFrictionRegenerative *= efficiency;

            // TotalEfficiency accumulates one factor per call, so calling this twice on a segment
            // applies efficiency twice.
            segment.TotalEfficiency *= efficiency;
        }

        /// <summary>
        /// Pauses do not use the regenerative flags. Only holding pauses scale their effects, while
        /// the other pause types change only the regenerative fields and TotalEfficiency.
        /// </summary>
        private static void ApplyEfficiencyOnPauseSegment(double efficiency, LoadSegment segment, int signOfMovement)
        {
            if (segment.PauseType == PauseType.Holding)
            {
                // An effect whose sign matches the movement is divided by efficiency. Any other
                // sign, including 0, is multiplied.
                if (Math.Sign(segment.StartEffect) == signOfMovement)
                {
                    segment.StartEffect /= efficiency;
                    segment.StartEffectStatic /= efficiency;
                    segment.StartEffectGravity /= efficiency;
                    segment.StartEffectFriction /= efficiency;
                }
                else
                {
                    segment.StartEffect *= efficiency;
                    segment.StartEffectStatic *= efficiency;
                    segment.StartEffectGravity *= efficiency;
                    segment.StartEffectFriction *= efficiency;
                }

                if (Math.Sign(segment.EndEffect) == signOfMovement)
                {
                    segment.EndEffect /= efficiency;
                    segment.EndEffectStatic /= efficiency;
                    segment.EndEffectGravity /= efficiency;
                    segment.EndEffectFriction /= efficiency;
                }
                else
                {
                    segment.EndEffect *= efficiency;
                    segment.EndEffectStatic *= efficiency;
                    segment.EndEffectGravity *= efficiency;
                    segment.EndEffectFriction *= efficiency;
                }
            }

            segment.StartEffectGravityRegenerative *= efficiency;
            segment.StartEffectFrictionRegenerative *= efficiency;
            segment.EndEffectGravityRegenerative *= efficiency;
            segment.EndEffectFrictionRegenerative *= efficiency;

            segment.TotalEfficiency *= efficiency;
        }
    }
}
