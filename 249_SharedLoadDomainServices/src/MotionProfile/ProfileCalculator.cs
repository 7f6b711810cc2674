/*
 * Fills in a motion profile's missing movement values from the values each movement has pinned,
 * then turns the result into load-cycle data. CalculateMissingValues works on a clone, copies
 * accepted attained values into their fields, and either returns early or hands the clone to
 * CalculateMovement. CalculateMovement walks the movements in order with a snapshot of the
 * preceding one. For each movement it picks a triangle, trapezoid or flying changeover calculation
 * from the pins, applies jerk or rounding-time limiting, and writes the results back as values or
 * attained values. Motion functions collect in one list that becomes LoadCycleData only when the
 * whole profile validates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion.Norms;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Calculators;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MotionProfile
{
    using MotionProfile = Shared.Load.DomainModel.MotionProfile.MotionProfile;

    /// <summary>
    /// Class for calculating missing values in motion profile.
    /// </summary>
    public static class ProfileCalculator
    {
        /// <summary>
        /// Calculate missing values in inputProfile and inputLoadCycle.
        /// </summary>
        /// <param name="inputProfile">MotionProfile that need to be calculated eg fill up missing values.</param>
        /// <param name="inputLoadCycle">LoadCycle that need to be calculated eg fill up missing values.</param>
        /// <param name="isTorqueSinusoidal">True if torque is Sinusoidal e.g. Torque = Acceleration Torque + Constant Torque.</param>
        /// <param name="offsetFromMechanics">Gets or sets the Offset From Mechanics to be used.</param>
        /// <returns>A motion profile based on the pinned values.</returns>
        public static (MotionProfile motionProfile, LoadCycleData loadCycle) CalculateMissingValues
            (
                MotionProfile inputProfile,
                LoadCycleData inputLoadCycle,
                bool isTorqueSinusoidal,
                double offsetFromMechanics
            )
        {
            // A null profile yields no profile and an empty LoadCycleData rather than an
            // exception.
            if (inputProfile == null)
            {
                return (null, new LoadCycleData());
            }

            // Every step below modifies this clone rather than inputProfile.
            var profile = inputProfile.Clone();

            // Any stops at the first movement for which CheckAndApplyAttainedValues returns true,
            // so movements after it are not checked in this pass. When an attained value was
            // applied, validity is taken from the movements' flags without recalculating. If the
            // input load cycle already has segments, it is returned; otherwise the code falls
            // through to a full recalculation.
            if (profile.Movements.Any(CheckAndApplyAttainedValues))
            {
                profile.IsValid = profile.Movements.All(x => x.IsValid);
                profile.IsValidated = true;

                if (inputLoadCycle?.Load?.LoadSegments?.Count > 0)
                {
                    // An invalid profile is returned with an empty load cycle, so the input
                    // segments are not paired with it.
                    var loadCycle = profile.IsValid ? inputLoadCycle?.Clone() : new LoadCycleData();

                    return (profile, loadCycle);
                }
            }

            // Reached when no attained value was applied or the load cycle had no segments; a new
            // validator is created for the full pass.
            return CalculateMovement(profile, new MotionProfileValidator(), isTorqueSinusoidal, offsetFromMechanics);
        }

        /// <summary>
        /// internal logic for CalculateMissingValues.
        /// </summary>
        /// <param name="profile">motion profile to be calculated.</param>
        /// <param name="validator">motionProfileValidator for validation of inputProfile.</param>
        /// <param name="isTorqueSinusoidal">True if torque is Sinusoidal e.g. Torque = Acceleration Torque + Constant Torque.</param>
        /// <param name="offsetFromMechanics">Gets or sets the Offset From Mechanics to be used.</param>
        /// <returns>A motion profile based on the pinned values.</returns>
        private static (MotionProfile motionProfile, LoadCycleData loadCycle) CalculateMovement
            (
                MotionProfile profile,
                IMotionProfileValidator validator,
                bool isTorqueSinusoidal,
                double offsetFromMechanics
            )
        {
            // Stays empty unless the profile ends up valid.
            var loadCycle = new LoadCycleData();

            // Holds a clone taken after each movement is processed, so the next movement reads its
            // final position, cumulated time and max velocity.
            MotionProfileMovement previousMovement = null;
            var motionFunctions = new List<MotionFunctions>();

            // The last non-empty movement is used as predecessor for stepwise starting velocity
            // when there is no previous movement, so the first movement can start from the final
            // movement's velocity.
            var lastMovement = profile.Movements.LastOrDefault(m => !validator.IsEmptyColumn(m));

            foreach (var movement in profile.Movements)
            {
                // These two run for every movement, empty or not. They decide which of
                // Deceleration, Jerk and RoundingTime are editable, and whether the base profile
                // must be solved from pins before rounding.
                SetDecelerationEditing(movement, profile.IsDecelerationVisible);

                PreValidateLinearRounding(movement);

                if (!validator.IsEmptyColumn(movement))
                {
                    // Reset so that only a successful calculation below marks the movement valid.
                    movement.IsValid = false;
                    // Backward movements use sign -1, which negates the distance added to Position
                    // and is passed on to the function builders.
                    var signOfMovement = movement.IsBackWard.Value ? -1 : 1;
                    // Built from the entered values before any calculation changes them; also
                    // decides whether this is a pause-only movement.
                    var additionalValues = GetAdditionalValues(movement, validator, previousMovement);

                    CalculateMotionValues(validator, motionFunctions, movement, signOfMovement, additionalValues, previousMovement, lastMovement);

                    // Additional mass, force, torque and similar inputs must be in range as well.
                    movement.IsValid = movement.IsValid && validator.AdditionalValuesMinMaxValidation(movement);
                    // Non-editable inputs are computed, so they are treated as valid. An invalid
                    // movement then has its derived values set to NaN unless an additional
                    // parameter is being edited.
                    SetNonEditableInputValuesToValid(movement);
                    ClearNonEditableValuesInCaseOfInvalidMovement(movement);

                    // Direction and profile-selector validity are kept in separate flags and only
                    // combined in the profile-wide check below.
                    ApplyStepwiseRules(movement, previousMovement);

                    // The pause-time check is assigned, not combined with the earlier result, so
                    // from here on IsValid reflects that check.
                    movement.IsValid = validator.IsValidPauseTimeCombination(movement, previousMovement);

                    // Chaining runs before the pause is added. The snapshot taken at the end of
                    // the loop then carries this movement's pause into the next movement's
                    // cumulated time.
                    SetCumulatedValuesIfNecessary(previousMovement, movement, signOfMovement);
                    SetPauseTimeInCaseOfValidMovement(motionFunctions, movement, additionalValues);
                    // Runs last so significances match the final values of this pass.
                    SetSignificances(movement);
                }
                else
                {
                    // The range check still runs, but its result is discarded for empty columns.
                    validator.AdditionalValuesMinMaxValidation(movement);

                    // Only an empty column whose Index is the last one is allowed; an empty column
                    // anywhere else makes the profile invalid.
                    if (movement.Index != profile.Movements.Count - 1)
                    {
                        movement.IsValid = false;
                    }

                    // Empty columns keep no derived time or position, and no pending edit or
                    // recalculation flags.
                    ClearNonEditableValueAndAttainedValue(movement.CumulatedTime);
                    ClearNonEditableValueAndAttainedValue(movement.Position);

                    ClearIsEditedProperties(movement);
                }

                // Cloned after processing so the next iteration sees this movement's final state.
                previousMovement = movement.Clone();
            }

            // The direction and profile-selector flags from ApplyStepwiseRules must hold in
            // addition to IsValid.
            profile.IsValid = profile.Movements.All(x => x.IsValid && x.IsMotionDirectionValid && x.IsProfileSelectorValid);
            profile.IsValidated = true;

            if (profile.IsValid)
            {
                // Only a fully valid profile is converted, using the functions gathered from every
                // movement.
                loadCycle = HandleSteadyFunctions.ConvertMotionFunctionsToLoadCycleData(motionFunctions, profile.Movements, isTorqueSinusoidal, offsetFromMechanics);
            }

            return (profile, loadCycle);
        }

        /// <summary>
        /// Fills one movement's table from its pins. The calculators picked below solve only when
        /// RecalculationNeedsInCaseOfJerk is set; otherwise they just validate and usually return
        /// null. Any resulting dynamics mark the movement valid, go through rounding and are
        /// written back to the table, and the recalculation flag is cleared at the end.
        /// </summary>
        private static void CalculateMotionValues
            (
                IMotionProfileValidator validator,
                List<MotionFunctions> motionFunctions,
                MotionProfileMovement movement,
                int signOfMovement,
                Dictionary<string, object> additionalValues,
                MotionProfileMovement previousMovement,
                MotionProfileMovement lastMovement)
        {
            MotionDynamics motionDynamics = null;

            // Order matters: the validator's stepwise check wins over the triangle and trapezoid
            // checks.
            if (validator.IsStepwiseMovement(movement))
            {
                motionDynamics = CalculateFlyingChangeOver(validator, movement, previousMovement, lastMovement);
            }
            else if (validator.IsTriangleMovement(movement))
            {
                motionDynamics = CalculateTriangleProfile(validator, movement);
            }
            else if (validator.IsTrapezoidMovement(movement))
            {
                motionDynamics = CalculateSymmetricTrapezoidProfile(validator, movement);
            }
            else if (movement.SumOfPins == 3)
            {
                // The general trapezoid is tried only when no shape check matched and exactly
                // three pins are set.
                motionDynamics = CalculateGeneralTrapezoid(validator, movement);
            }
            else
            {
                // No supported combination: only range checks run, motionDynamics stays null and
                // IsValid stays false.
                validator.MinMaxValidationIfNotValidPinCombination(movement);
            }

            // With the flag clear, PreValidateLinearRounding has already confirmed that Duration,
            // AccelerationTime and DecelerationTime are numbers, so the base profile is rebuilt
            // from those stored values instead of from pins, and rounding is reapplied to it.
            if (!movement.RecalculationNeedsInCaseOfJerk && movement.IsValid)
            {
                // A non-zero attained duration takes precedence over the entered one, because 0
                // means none is pending. Example: Value 2.0 with AttainedValue 2.05 rebuilds with
                // 2.05.
                var duration = Compare.Double.IsEqual(movement.Duration.AttainedValue, 0) ? movement.Duration.Value : movement.Duration.AttainedValue;

                if (movement.Stepwise?.Value ?? false)
                {
                    // ?? binds tighter than ?:, so this reads as: if the previous movement is
                    // stepwise, its MaxVelocity, otherwise 0.
                    var previousMaxVelocity = previousMovement?.Stepwise?.Value ?? false ? previousMovement.MaxVelocity.Value : 0;

                    // With a NaN previous velocity nothing is rebuilt, and the result of the
                    // calculator above is kept.
                    if (!double.IsNaN(previousMaxVelocity))
                    {
                        motionDynamics = MotionCalculatorFunctions.FlyingChangeOver(
                            PhysicalParameter.Time,
                            duration,
                            PhysicalParameter.Distance,
                            movement.Distance.Value,
                            previousMaxVelocity);
                    }
                }
                else
                {
                    motionDynamics = MotionCalculatorFunctions.AsymmetricTrapezoid(
                        PhysicalParameter.Time,
                        duration,
                        PhysicalParameter.Distance,
                        movement.Distance.Value,
                        PhysicalParameter.Acceleration,
                        movement.AccelerationTime.Value,
                        movement.DecelerationTime.Value);
                }
            }

            if (motionDynamics != null)
            {
                // Rounding below can still set it back to false.
                movement.IsValid = true;
                motionDynamics = ApplyLinearRoundingTypesIfNecessary(validator, movement, motionDynamics, motionFunctions, additionalValues, signOfMovement, previousMovement, lastMovement);

                SetTableValues(movement, motionDynamics);
            }

            // Cleared for the next pass; PreValidateLinearRounding sets it again when rounding is
            // off or stored times are missing.
            movement.RecalculationNeedsInCaseOfJerk = false;
        }

        /// <summary>
        /// A movement that follows a stepwise movement that is still moving (MaxVelocity &gt; 0)
        /// must itself be stepwise and keep the same direction. Example: previous stepwise forward
        /// at 0.5, current backward gives IsMotionDirectionValid false. With no previous movement,
        /// or a previous one at velocity 0, both flags are true.
        /// </summary>
        private static void ApplyStepwiseRules(MotionProfileMovement movement, MotionProfileMovement previousMovement)
        {
            if (movement == null)
            {
                return;
            }

            var isPreviousMovementStepwiseAboveZeroVelocity = (previousMovement?.Stepwise?.Value ?? false) &&
                                                              (previousMovement?.MaxVelocity?.Value ?? 0) > 0;

            movement.IsMotionDirectionValid = !isPreviousMovementStepwiseAboveZeroVelocity || previousMovement.IsBackWard?.Value == movement.IsBackWard?.Value;
            movement.IsProfileSelectorValid = !isPreviousMovementStepwiseAboveZeroVelocity || movement.Stepwise?.Value == true;
        }

        /// <summary>
        /// Chains Position and CumulatedTime from the previous snapshot. Example: previous Position
        /// 100 and a backward distance of 30 give 100 − 30 = 70. Previous CumulatedTime 2.5 and
        /// phase times of this movement summing to 1.2 give 3.7. An invalid movement gets no
        /// position.
        /// </summary>
        private static void SetCumulatedValuesIfNecessary(MotionProfileMovement previousMovement, MotionProfileMovement movement, int signOfMovement)
        {
            if (!movement.IsValid)
            {
                ClearNonEditableValueAndAttainedValue(movement.Position);
                return;
            }

            // A NaN distance counts as 0, so the position stays a number.
            movement.Position.Value = !double.IsNaN(movement.Distance.Value) ? movement.Distance.Value : 0;
            movement.Position.Value *= signOfMovement;

            if (previousMovement?.Position != null && !double.IsNaN(previousMovement.Position.Value))
            {
                movement.Position.Value += previousMovement.Position.Value;
            }

            // At this point CumulatedTime holds only this movement's phase sum from
            // SetTableValues; it drops to 0 when it or Duration is NaN.
            movement.CumulatedTime.Value = double.IsNaN(movement.CumulatedTime.Value) || double.IsNaN(movement.Duration.Value) ? 0 : movement.CumulatedTime.Value;

            if (previousMovement?.CumulatedTime != null && !double.IsNaN(previousMovement.CumulatedTime.Value))
            {
                movement.CumulatedTime.Value += previousMovement.CumulatedTime.Value;
            }
        }

        /// <summary>
        /// A positive pause on a valid movement is appended to the motion functions and extends
        /// CumulatedTime. Example: cumulated 3.7 with pause 0.5 gives 4.2.
        /// </summary>
        private static void SetPauseTimeInCaseOfValidMovement(List<MotionFunctions> motionFunctions, MotionProfileMovement movement, Dictionary<string, object> additionalValues)
        {
            if (movement.IsValid && Compare.Double.IsGreater(movement.PauseTime.Value, 0))
            {
                HandleSteadyFunctions.AddPauseTime(motionFunctions, additionalValues, movement.PauseTime.Value);
                movement.CumulatedTime.Value += movement.PauseTime.Value;
            }
        }

        /// <summary>
        /// Solves a movement with three editable pinned values, using the combination from
        /// PinnedValues3Pins. Each case validates the combination first and computes dynamics only
        /// when recalculation is requested. noneIsPinned leaves the movement invalid and returns
        /// null.
        /// </summary>
        private static MotionDynamics CalculateGeneralTrapezoid(IMotionProfileValidator validator, MotionProfileMovement movement)
        {
            MotionDynamics motionDynamics = null;

            switch (PinnedValues3Pins(movement))
            {
                case PinnedCombinations.tTot_s_vMaxIsPinned:
                    if (validator.IsDurationDistanceVelocityCombinationValid(movement))
                    {
                        // Derived from s = v · (t − ramp) with equal ramps, so ramp = t − s / v.
                        // Example: t = 2, s = 1.5, v = 1 gives 0.5, passed for both ramps.
                        var accelerationDuration = movement.Duration.Value - (movement.Distance.Value / movement.MaxVelocity.Value);

                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            motionDynamics = MotionCalculatorFunctions.AsymmetricTrapezoid(
                                PhysicalParameter.Speed,
                                movement.MaxVelocity.Value,
                                PhysicalParameter.Distance,
                                movement.Distance.Value,
                                PhysicalParameter.Acceleration,
                                accelerationDuration,
                                accelerationDuration);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.tTot_s_aMaxIsPinned:
                    if (validator.IsDurationDistanceAccelerationDecelerationCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            motionDynamics = MotionCalculatorFunctions.AsymmetricTrapezoid(
                                PhysicalParameter.Time,
                                movement.Duration.Value,
                                PhysicalParameter.Distance,
                                movement.Distance.Value,
                                PhysicalParameter.Acceleration,
                                movement.Acceleration.Value,
                                movement.Deceleration.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.tTot_vMax_aMaxIsPinned:
                    if (validator.IsDurationVelocityAccelerationDecelerationCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            motionDynamics = MotionCalculatorFunctions.AsymmetricTrapezoid(
                                PhysicalParameter.Time,
                                movement.Duration.Value,
                                PhysicalParameter.Speed,
                                movement.MaxVelocity.Value,
                                PhysicalParameter.Acceleration,
                                movement.Acceleration.Value,
                                movement.Deceleration.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.s_vMax_aMaxIsPinned:
                    if (validator.IsDistanceVelocityAccelerationDecelerationCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            motionDynamics = MotionCalculatorFunctions.AsymmetricTrapezoid(
                                PhysicalParameter.Speed,
                                movement.MaxVelocity.Value,
                                PhysicalParameter.Distance,
                                movement.Distance.Value,
                                PhysicalParameter.Acceleration,
                                movement.Acceleration.Value,
                                movement.Deceleration.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;
            }

            return motionDynamics;
        }

        /// <summary>
        /// Symmetric trapezoid from any two pinned values, using the ThirdRule norm distance
        /// function. The pinned pair only selects which two inputs the calculator is solved from.
        /// </summary>
        private static MotionDynamics CalculateSymmetricTrapezoidProfile(IMotionProfileValidator validator, MotionProfileMovement movement)
        {
            var symmetricMotion = MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule);

            switch (PinnedValues2Pins(movement))
            {
                case PinnedCombinations.tTot_s_IsPinned:
                    if (validator.IsDurationDistanceCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            symmetricMotion.Calculate(
                                MotionParameter.Time,
                                movement.Duration.Value,
                                MotionParameter.Distance,
                                movement.Distance.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.tTot_v_IsPinned:
                    if (validator.IsDurationVelocityCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            symmetricMotion.Calculate(
                                MotionParameter.Time,
                                movement.Duration.Value,
                                MotionParameter.Speed,
                                movement.MaxVelocity.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.tTot_a_IsPinned:
                    if (validator.IsDurationAccelerationCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            symmetricMotion.Calculate(
                                MotionParameter.Time,
                                movement.Duration.Value,
                                MotionParameter.Acceleration,
                                movement.Acceleration.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.s_v_IsPinned:
                    if (validator.IsDistanceVelocityCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            symmetricMotion.Calculate(
                                MotionParameter.Distance,
                                movement.Distance.Value,
                                MotionParameter.Speed,
                                movement.MaxVelocity.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.s_a_IsPinned:
                    if (validator.IsDistanceAccelerationCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            symmetricMotion.Calculate(
                                MotionParameter.Distance,
                                movement.Distance.Value,
                                MotionParameter.Acceleration,
                                movement.Acceleration.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.v_a_IsPinned:
                    if (validator.IsVelocityAccelerationCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            symmetricMotion.Calculate(
                                MotionParameter.Speed,
                                movement.MaxVelocity.Value,
                                MotionParameter.Acceleration,
                                movement.Acceleration.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;
            }

            // For a valid movement, a MotionDynamics is built from the calculator's speed function
            // even when Calculate was skipped. When Stepwise is false, CalculateMotionValues then
            // replaces it with the rebuilt trapezoid.
            return CreateMotionDynamics(symmetricMotion, movement.IsValid);
        }

        /// <summary>
        /// Triangle profile from two pins. Pairs without acceleration use the symmetric
        /// HalfRuleLinear calculator. Pairs with acceleration allow a separate deceleration through
        /// AsymmetricHalfRule.
        /// </summary>
        private static MotionDynamics CalculateTriangleProfile(IMotionProfileValidator validator, MotionProfileMovement movement)
        {
            var symmetricMotion = MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear);
            MotionDynamics motionDynamics = null;

            switch (PinnedValues2Pins(movement))
            {
                case PinnedCombinations.tTot_s_IsPinned:
                    if (validator.IsDurationDistanceCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            symmetricMotion.Calculate(
                                MotionParameter.Time,
                                movement.Duration.Value,
                                MotionParameter.Distance,
                                movement.Distance.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.tTot_v_IsPinned:
                    if (validator.IsDurationVelocityCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            symmetricMotion.Calculate(
                                MotionParameter.Time,
                                movement.Duration.Value,
                                MotionParameter.Speed,
                                movement.MaxVelocity.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.s_v_IsPinned:
                    if (validator.IsDistanceVelocityCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            symmetricMotion.Calculate(
                                MotionParameter.Distance,
                                movement.Distance.Value,
                                MotionParameter.Speed,
                                movement.MaxVelocity.Value);
                        }

                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.tTot_a_IsPinned:
                    if (validator.IsDurationAccelerationDecelerationCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            motionDynamics = MotionCalculatorFunctions.AsymmetricHalfRule(
                                PhysicalParameter.Time,
                                movement.Duration.Value,
                                movement.Acceleration.Value,
                                movement.Deceleration.Value);
                        }

                        // Nulling the calculator makes CreateMotionDynamics return the asymmetric
                        // result, which is null when recalculation was not requested.
                        symmetricMotion = null;
                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.s_a_IsPinned:
                    if (validator.IsDistanceAccelerationDecelerationCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            motionDynamics = MotionCalculatorFunctions.AsymmetricHalfRule(
                                PhysicalParameter.Distance,
                                movement.Distance.Value,
                                movement.Acceleration.Value,
                                movement.Deceleration.Value);
                        }

                        symmetricMotion = null;
                        movement.IsValid = true;
                    }

                    break;

                case PinnedCombinations.v_a_IsPinned:
                    if (validator.IsVelocityAccelerationDecelerationCombinationValid(movement))
                    {
                        if (movement.RecalculationNeedsInCaseOfJerk)
                        {
                            motionDynamics = MotionCalculatorFunctions.AsymmetricHalfRule(
                                PhysicalParameter.Speed,
                                movement.MaxVelocity.Value,
                                movement.Acceleration.Value,
                                movement.Deceleration.Value);
                        }

                        symmetricMotion = null;
                        movement.IsValid = true;
                    }

                    break;
            }

            return CreateMotionDynamics(symmetricMotion, movement.IsValid, motionDynamics);
        }

        /// <summary>
        /// Flying changeover supports only Duration and MaxVelocity pinned. FlyingChangeOver
        /// receives them together with a starting velocity taken from a predecessor, which is 0 by
        /// default.
        /// </summary>
        private static MotionDynamics CalculateFlyingChangeOver(IMotionProfileValidator validator, MotionProfileMovement movement, MotionProfileMovement previousMovement, MotionProfileMovement lastMovement)
        {
            MotionDynamics motionDynamics = null;
            double previousMaxVelocity = 0;

            // For stepwise movements, MaxVelocity holds the absolute speed at the end of the time
            // range (see GetMovementMaxVelocity). The last non-empty movement's value is used when
            // it and the previous movement, if any, are stepwise. A non-stepwise previous movement
            // leaves the start at 0.
            if (validator.IsStepwiseMovement(lastMovement) && (previousMovement == null || validator.IsStepwiseMovement(previousMovement)) && !double.IsNaN(lastMovement?.MaxVelocity?.Value ?? double.NaN))
            {
                previousMaxVelocity = lastMovement?.MaxVelocity?.Value ?? 0;
            }

            // A stepwise previous movement with a numeric MaxVelocity overrides the value above.
            if (previousMovement?.Stepwise?.Value ?? false)
            {
                if (!double.IsNaN(previousMovement.MaxVelocity?.Value ?? 0))
                {
                    previousMaxVelocity = previousMovement.MaxVelocity?.Value ?? 0;
                }
            }

            if (PinnedValues2Pins(movement) == PinnedCombinations.tTot_v_IsPinned &&
                validator.IsDurationVelocityCombinationValid(movement, previousMaxVelocity))
            {
                if (movement.RecalculationNeedsInCaseOfJerk)
                {
                    motionDynamics = MotionCalculatorFunctions.FlyingChangeOver(
                        PhysicalParameter.Time,
                        movement.Duration.Value,
                        PhysicalParameter.Speed,
                        movement.MaxVelocity.Value,
                        previousMaxVelocity);
                }

                movement.IsValid = true;
            }

            // Returns the flying changeover result or null; there is no symmetric calculator in
            // this path.
            return CreateMotionDynamics(null, movement.IsValid, motionDynamics);
        }

        /// <summary>
        /// An explicitly computed motion is returned unchanged. Otherwise, for a valid movement,
        /// the symmetric calculator's speed function is wrapped as linear dynamics. Anything else
        /// gives null.
        /// </summary>
        private static MotionDynamics CreateMotionDynamics(MotionCalculator symmetricMotion, bool isValid, MotionDynamics motion = null)
        {
            if (isValid && motion == null && symmetricMotion != null)
            {
                motion = new MotionDynamics(isLinear: true, symmetricMotion.Speed.Function, MotionParameter.Speed);
            }

            return motion;
        }

        /// <summary>
        /// The || chain stops at the first property that applies one, in the order Duration,
        /// MaxVelocity, Acceleration, Deceleration, so at most one attained value is applied per
        /// call. If one was applied, the movement stays valid only if it was valid and every
        /// checked field and the additional values pass. The &amp;&amp; chain stops at the first
        /// failing field, so later fields keep their previous IsValid.
        /// </summary>
        private static bool CheckAndApplyAttainedValues(MotionProfileMovement movement)
        {
            var anyAttainedValue = CheckAndApplyAttainedValue(movement.Duration) ||
                                      CheckAndApplyAttainedValue(movement.MaxVelocity) ||
                                      CheckAndApplyAttainedValue(movement.Acceleration) ||
                                      CheckAndApplyAttainedValue(movement.Deceleration);

            if (anyAttainedValue)
            {
                var validator = new MotionProfileValidator();

                movement.IsValid =
                    movement.IsValid &&
                    IsPropertyValid(movement.Duration, validator) &&
                    IsPropertyValid(movement.MaxVelocity, validator) &&
                    IsPropertyValid(movement.Acceleration, validator) &&
                    IsPropertyValid(movement.Deceleration, validator) &&
                    IsPropertyValid(movement.Distance, validator) &&
                    validator.AdditionalValuesMinMaxValidation(movement);
            }

            return anyAttainedValue;
        }

        /// <summary>
        /// An AttainedValue of 0 means none. An accepted one replaces Value, takes its significance
        /// from the new value, and is then reset so it is not applied twice. Example: Value 2.0
        /// with an accepted AttainedValue 2.05 gives Value 2.05, AttainedValue 0 and
        /// IsAttainedValueAccepted false.
        /// </summary>
        private static bool CheckAndApplyAttainedValue(PinableDouble property)
        {
            if (!Compare.Double.IsEqual(property.AttainedValue, 0) && property.IsAttainedValueAccepted)
            {
                property.Value = property.AttainedValue;

                var szProperty = CreateSzDouble(property.Value);

                SetNecessarySignificanceToProperty(property, szProperty);

                property.AttainedValue = 0;
                property.IsAttainedValueAccepted = false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Non-editable fields pass without a check and keep their IsValid; editable fields have
        /// IsValid set as a side effect.
        /// </summary>
        private static bool IsPropertyValid(PinableDouble property, IMotionProfileValidator validator)
        {
            if (property.IsEditable)
            {
                property.IsValid = validator.IsValidProperty(property);

                if (!property.IsValid)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The chained assignment sets the recalculation flag and every listed IsEdited flag to
        /// false.
        /// </summary>
        private static void ClearIsEditedProperties(MotionProfileMovement movement)
        {
            movement.RecalculationNeedsInCaseOfJerk = movement.Acceleration.IsEdited = movement.Deceleration.IsEdited = movement.Distance.IsEdited = movement.Duration.IsEdited = movement.MaxVelocity.IsEdited = movement.PauseTime.IsEdited = false;
        }

        /// <summary>
        /// Copies a computed profile into the table. Distance and speeds are stored as magnitudes,
        /// with direction coming from IsBackWard. CumulatedTime gets only this movement's phase sum
        /// here; SetCumulatedValuesIfNecessary adds the predecessor's later.
        /// </summary>
        private static void SetTableValues(MotionProfileMovement movement, MotionDynamics motionFunctions)
        {
            SetValues(movement.Duration, motionFunctions.Time);
            SetValues(movement.Distance, Math.Abs(motionFunctions.Distance.Value));
            SetValues(movement.MaxVelocity, GetMovementMaxVelocity(movement, motionFunctions));

            var accelerationData = GetMovementAccelerationData(movement, motionFunctions);

            SetValues(movement.Acceleration, accelerationData.accelerationValue);
            SetDecelerationValue(movement, accelerationData.decelerationValue);

            var timeData = GetMovementTimeData(movement, motionFunctions);

            SetValues(movement.AccelerationTime, timeData.acceleration);
            SetValues(movement.ConstantTime, timeData.constant);
            SetValues(movement.DecelerationTime, timeData.deceleration);
            SetValues(movement.CumulatedTime, timeData.acceleration + timeData.constant + timeData.deceleration);
        }

        /// <summary>
        /// A stepwise movement has one phase. It counts as acceleration when the absolute speed at
        /// the end of its time range exceeds the speed at the start, and as deceleration when
        /// lower; if equal, both stay 0. Example: 0.2 to 0.5 gives acceleration |a| and
        /// deceleration 0. Other movements take the magnitudes of the acceleration's Value and
        /// MinValue.
        /// </summary>
        private static (double accelerationValue, double decelerationValue) GetMovementAccelerationData(MotionProfileMovement movement, MotionDynamics motionFunctions)
        {
            double accelerationValue = 0;
            double decelerationValue = 0;

            if (movement.Stepwise?.Value ?? false)
            {
                if (Math.Abs(motionFunctions.Speed.GetY(motionFunctions.Speed.TimeRange.Maximum)) > Math.Abs(motionFunctions.Speed.GetY(motionFunctions.Speed.TimeRange.Minimum)))
                {
                    accelerationValue = Math.Abs(motionFunctions.Acceleration.Value);
                }
                else if (Math.Abs(motionFunctions.Speed.GetY(motionFunctions.Speed.TimeRange.Maximum)) < Math.Abs(motionFunctions.Speed.GetY(motionFunctions.Speed.TimeRange.Minimum)))
                {
                    decelerationValue = Math.Abs(motionFunctions.Acceleration.Value);
                }

                return (accelerationValue, decelerationValue);
            }

            return (Math.Abs(motionFunctions.Acceleration.Value), Math.Abs(motionFunctions.Acceleration.MinValue));
        }

        /// <summary>
        /// For stepwise movements this is the absolute end speed, which the next stepwise movement
        /// reads as its starting velocity.
        /// </summary>
        private static double GetMovementMaxVelocity(MotionProfileMovement movement, MotionDynamics motionFunctions)
        {
            if (movement.Stepwise?.Value ?? false)
            {
                return Math.Abs(motionFunctions.Speed.GetY(motionFunctions.Speed.TimeRange.Maximum));
            }

            return Math.Abs(motionFunctions.Speed.Value);
        }

        /// <summary>
        /// Splits the acceleration function's ranges into phase durations, passing rangeIndex by
        /// reference so each helper continues where the previous one stopped. Stepwise movements
        /// have one phase, chosen as in GetMovementAccelerationData. The direct cast throws
        /// InvalidCastException for any function type other than RangedFunction.
        /// </summary>
        private static (double acceleration, double constant, double deceleration) GetMovementTimeData(MotionProfileMovement movement, MotionDynamics motionFunctions)
        {
            var accelerationFunction = (RangedFunction)motionFunctions.Acceleration.Function;
            var rangeIndex = 0;

            double accelerationTime = 0;
            double constantTime = 0;
            double decelerationTime = 0;

            if (movement.Stepwise?.Value ?? false)
            {
                if (Math.Abs(motionFunctions.Speed.GetY(motionFunctions.Speed.TimeRange.Maximum)) > Math.Abs(motionFunctions.Speed.GetY(motionFunctions.Speed.TimeRange.Minimum)))
                {
                    accelerationTime = GetAccelerationTime(accelerationFunction, true, ref rangeIndex);
                    SetValues(movement.AccelerationTime, accelerationTime);
                }
                else if (Math.Abs(motionFunctions.Speed.GetY(motionFunctions.Speed.TimeRange.Maximum)) < Math.Abs(motionFunctions.Speed.GetY(motionFunctions.Speed.TimeRange.Minimum)))
                {
                    decelerationTime = GetAccelerationTime(accelerationFunction, true, ref rangeIndex);
                    SetValues(movement.DecelerationTime, decelerationTime);
                }
                else
                {
                    constantTime = GetConstantTime(accelerationFunction, ref rangeIndex);
                    SetValues(movement.ConstantTime, constantTime);
                }
            }
            else
            {
                // Example with ranges [accel 0.5, zero 1.0, decel 0.5]: acceleration reads range 0
                // and leaves the index at 0. The constant phase moves to range 1, reads 1.0 and
                // leaves the index at 2. Deceleration then reads range 2 and gets 0.5.
                accelerationTime = GetAccelerationTime(accelerationFunction, false, ref rangeIndex);
                SetValues(movement.AccelerationTime, accelerationTime);

                constantTime = GetConstantTime(accelerationFunction, ref rangeIndex);
                SetValues(movement.ConstantTime, constantTime);

                decelerationTime = GetAccelerationTime(accelerationFunction, false, ref rangeIndex);
                SetValues(movement.DecelerationTime, decelerationTime);
            }

            return (accelerationTime, constantTime, decelerationTime);
        }

        /// <summary>
        /// Sets the derived numbers of an invalid movement to NaN, so it shows no calculated
        /// results. This is skipped while any additional or polar parameter is flagged as edited.
        /// Only non-editable fields become NaN, while attained values are cleared on every listed
        /// field.
        /// </summary>
        private static void ClearNonEditableValuesInCaseOfInvalidMovement(MotionProfileMovement movement)
        {
            var parameterEditing = movement.AdditionalAngle.IsEdited ||
                                   movement.AdditionalForce.IsEdited ||
                                   movement.AdditionalInertia.IsEdited ||
                                   movement.AdditionalMass.IsEdited ||
                                   movement.PolarDistance.IsEdited ||
                                   movement.PolarAngle.IsEdited ||
                                   movement.AdditionalTorque.IsEdited;

            if (!movement.IsValid && !parameterEditing)
            {
                ClearNonEditableValueAndAttainedValue(movement.Distance);
                ClearNonEditableValueAndAttainedValue(movement.Duration);
                ClearNonEditableValueAndAttainedValue(movement.MaxVelocity);
                ClearNonEditableValueAndAttainedValue(movement.Acceleration);

                // When Acceleration is editable, Deceleration keeps its value, which
                // SetDecelerationEditing copies from Acceleration whenever Deceleration itself is
                // not editable.
                if (!movement.Acceleration.IsEditable)
                {
                    ClearNonEditableValueAndAttainedValue(movement.Deceleration);
                }

                ClearNonEditableValueAndAttainedValue(movement.AccelerationTime);
                ClearNonEditableValueAndAttainedValue(movement.DecelerationTime);
                ClearNonEditableValueAndAttainedValue(movement.ConstantTime);
                ClearNonEditableValueAndAttainedValue(movement.CumulatedTime);
            }
        }

        /// <summary>
        /// NaN marks a value as not calculated; user-editable entries keep their value.
        /// </summary>
        private static void ClearNonEditableValueAndAttainedValue(PinableDouble property)
        {
            ClearAttainedValue(property);

            if (!property.IsEditable)
            {
                property.Value = double.NaN;
            }
        }

        private static void SetToValidIfNonEditable(PinableDouble property)
        {
            if (!property.IsEditable)
            {
                property.IsValid = true;
            }
        }

        /// <summary>
        /// Non-editable fields are computed by this class, so they are marked valid regardless of
        /// their current value.
        /// </summary>
        private static void SetNonEditableInputValuesToValid(MotionProfileMovement movement)
        {
            SetToValidIfNonEditable(movement.Distance);
            SetToValidIfNonEditable(movement.Duration);
            SetToValidIfNonEditable(movement.MaxVelocity);
            SetToValidIfNonEditable(movement.Acceleration);
            SetToValidIfNonEditable(movement.Deceleration);
            SetToValidIfNonEditable(movement.Jerk);
            SetToValidIfNonEditable(movement.RoundingTime);
        }

        /// <summary>
        /// Jerk is editable only for LinearByJerk and RoundingTime only for LinearByTime, so at
        /// most one rounding branch runs. Valid input calls a RoundingFunctions method, and the
        /// stepwise variants also receive the starting velocity. A number that fails validation
        /// invalidates the movement and adds no functions. An empty (NaN) field adds the unrounded
        /// functions and is accepted. Without rounding, the functions are added directly.
        /// </summary>
        private static MotionDynamics ApplyLinearRoundingTypesIfNecessary(
            IMotionProfileValidator validator,
            MotionProfileMovement movement,
            MotionDynamics motionDynamics,
            List<MotionFunctions> motionFunctions,
            Dictionary<string, object> additionalValues,
            int signOfMovement,
            MotionProfileMovement previousMovement,
            MotionProfileMovement lastMovement)
        {
            double previousMaxVelocity = 0;
            // The starting velocity is chosen as in CalculateFlyingChangeOver, except that a
            // non-zero attained MaxVelocity on the previous movement wins over its Value.
            if (validator.IsStepwiseMovement(lastMovement) && (previousMovement == null || validator.IsStepwiseMovement(previousMovement)) && !double.IsNaN(lastMovement?.MaxVelocity?.Value ?? double.NaN))
            {
                previousMaxVelocity = lastMovement?.MaxVelocity?.Value ?? 0;
            }

            if (validator.IsStepwiseMovement(previousMovement))
            {
                if (previousMovement?.MaxVelocity != null)
                {
                    if (!Compare.Double.IsEqual(previousMovement.MaxVelocity.AttainedValue, 0))
                    {
                        previousMaxVelocity = previousMovement.MaxVelocity.AttainedValue;
                    }
                    else if (!double.IsNaN(previousMovement.MaxVelocity.Value))
                    {
                        previousMaxVelocity = previousMovement.MaxVelocity.Value;
                    }
                }
            }

            if (movement.Jerk.IsEditable)
            {
                if (validator.IsLinearByJerkValid(movement, motionDynamics))
                {
                    if (movement.Stepwise?.Value ?? false)
                    {
                        motionDynamics = RoundingFunctions.CalculateJerkForFlyingChangeover(
                            movement,
                            motionDynamics,
                            motionFunctions,
                            additionalValues,
                            signOfMovement,
                            previousMaxVelocity);
                    }
                    else
                    {
                        motionDynamics = RoundingFunctions.LinearJerkLimitation(movement, motionDynamics, motionFunctions, additionalValues, signOfMovement);
                    }
                }
                else if (!double.IsNaN(movement.Jerk.Value))
                {
                    movement.IsValid = false;
                }
                else
                {
                    HandleSteadyFunctions.AddFunctions(motionDynamics, motionFunctions, additionalValues, signOfMovement);
                    movement.Jerk.IsValid = true;
                }
            }
            else if (movement.RoundingTime.IsEditable)
            {
                if (validator.IsLinearByRoundingTimeValid(movement, motionDynamics))
                {
                    if (movement.Stepwise?.Value ?? false)
                    {
                        motionDynamics = RoundingFunctions.CalculateRoundingTimeForFlyingChangeover(
                            movement,
                            motionDynamics,
                            motionFunctions,
                            additionalValues,
                            signOfMovement,
                            previousMaxVelocity);
                    }
                    else
                    {
                        motionDynamics = RoundingFunctions.RoundingTimeLinear(movement, motionDynamics, motionFunctions, additionalValues, signOfMovement);
                    }
                }
                else if (!double.IsNaN(movement.RoundingTime.Value))
                {
                    movement.IsValid = false;
                }
                else
                {
                    HandleSteadyFunctions.AddFunctions(motionDynamics, motionFunctions, additionalValues, signOfMovement);
                    movement.RoundingTime.IsValid = true;
                }
            }
            else
            {
                HandleSteadyFunctions.AddFunctions(motionDynamics, motionFunctions, additionalValues, signOfMovement);
            }

            return motionDynamics;
        }

        /// <summary>
        /// Runs before any calculation: makes the rounding field that matches RoundingType editable
        /// and clears the other to NaN. When no rounding value is entered, or a needed time is NaN,
        /// the base profile must be solved from pins. The recalculation flag is then set and
        /// pending attained values are dropped. Otherwise the flag keeps its earlier state. Entered
        /// jerk and rounding time are range-checked.
        /// </summary>
        private static void PreValidateLinearRounding(MotionProfileMovement movement)
        {
            movement.Jerk.IsEditable = movement.RoundingType == RoundingType.LinearByJerk;
            movement.RoundingTime.IsEditable = movement.RoundingType == RoundingType.LinearByTime;

            ClearNonEditableValueAndAttainedValue(movement.Jerk);
            ClearNonEditableValueAndAttainedValue(movement.RoundingTime);

            var linearRoundingFeatureIsActive = !double.IsNaN(movement.Jerk.Value) || !double.IsNaN(movement.RoundingTime.Value);
            var durationAndAccelerationTimesAreValid = !double.IsNaN(movement.Duration.Value) && !double.IsNaN(movement.AccelerationTime.Value) && !double.IsNaN(movement.DecelerationTime.Value);

            if (!linearRoundingFeatureIsActive || !durationAndAccelerationTimesAreValid)
            {
                movement.RecalculationNeedsInCaseOfJerk = true;
                ClearAttainedValues(movement);
            }

            if (!double.IsNaN(movement.Jerk.Value))
            {
                movement.Jerk.IsValid = MinMaxConstraintValidators.ValidateJerk(movement.Jerk.Value);
            }

            if (!double.IsNaN(movement.RoundingTime.Value))
            {
                movement.RoundingTime.IsValid = MinMaxConstraintValidators.ValidateRoundingTime(movement.RoundingTime.Value);
            }
        }

        /// <summary>
        /// Covers the five pinnable inputs; the phase-time fields keep their attained values.
        /// </summary>
        private static void ClearAttainedValues(MotionProfileMovement movement)
        {
            ClearAttainedValue(movement.Acceleration);
            ClearAttainedValue(movement.Deceleration);
            ClearAttainedValue(movement.Duration);
            ClearAttainedValue(movement.Distance);
            ClearAttainedValue(movement.MaxVelocity);
        }

        private static void ClearAttainedValue(PinableDouble property)
        {
            property.AttainedValue = 0;
        }

        /// <summary>
        /// A single range is the whole phase. Otherwise the next range counts only if it is
        /// constant, rounds to zero at 10 decimals and is not the last range; the index then moves
        /// past it. If not, 0 is returned, but the index has still advanced. Example: a triangle
        /// with ranges [accel, decel] moves the index to 1 and returns 0, so the deceleration reads
        /// range 1.
        /// </summary>
        private static double GetConstantTime(RangedFunction accelerationFunction, ref int rangeIndex)
        {
            if (accelerationFunction.RangeCount == 1)
            {
                var definedRangeConstant = accelerationFunction[rangeIndex].DefinedRangeX;

                return definedRangeConstant.Width;
            }

            if (!(accelerationFunction[++rangeIndex].Function is ConstantFunction constantFunction && Compare.Double.IsEqual(Math.Round(constantFunction.ConstantValue, 10), 0) && rangeIndex + 1 < accelerationFunction.Ranges.Count))
            {
                return 0;
            }

            var definedRangeX = accelerationFunction[rangeIndex++].DefinedRangeX;

            return definedRangeX.Width;
        }

        /// <summary>
        /// Sums ramp ranges starting at rangeIndex and leaves the index on the last range read. A
        /// plain ramp is one range. With more than three ranges, or stepwise with more than one,
        /// the next range is added, plus the one after it when the middle one is constant and not
        /// last. Example: widths 0.1, 0.3 (constant), 0.1 give 0.5, and the index ends at 2.
        /// </summary>
        private static double GetAccelerationTime(RangedFunction accelerationFunction, bool isStepwise, ref int rangeIndex)
        {
            double time = accelerationFunction[rangeIndex].DefinedRangeX.Width;

            if ((accelerationFunction.Ranges.Count > 3) || (isStepwise && accelerationFunction.Ranges.Count > 1))
            {
                time += accelerationFunction[++rangeIndex].DefinedRangeX.Width;

                if (accelerationFunction[rangeIndex].Function is ConstantFunction && rangeIndex + 1 < accelerationFunction.Ranges.Count)
                {
                    time += accelerationFunction[++rangeIndex].DefinedRangeX.Width;
                }
            }

            return time;
        }

        /// <summary>
        /// Packs the additional load inputs for the function builders, with NaN becoming 0. A
        /// movement is pause-only when its pause combination is valid, PauseTime &gt; 0, and
        /// distance, velocity, duration, acceleration and deceleration are all 0 or NaN.
        /// </summary>
        private static Dictionary<string, object> GetAdditionalValues(MotionProfileMovement movement, IMotionProfileValidator validator, MotionProfileMovement previousMovement)
        {
            var isPauseOnly = validator.IsValidPauseTimeCombination(movement, previousMovement) &&
                              Compare.Double.IsGreater(GetValueOrDefault(movement.PauseTime.Value), 0) &&
                              Compare.Double.IsEqual(GetValueOrDefault(movement.Distance.Value), 0) &&
                              Compare.Double.IsEqual(GetValueOrDefault(movement.MaxVelocity.Value), 0) &&
                              Compare.Double.IsEqual(GetValueOrDefault(movement.Duration.Value), 0) &&
                              Compare.Double.IsEqual(GetValueOrDefault(movement.Acceleration.Value), 0) &&
                              Compare.Double.IsEqual(GetValueOrDefault(movement.Deceleration.Value), 0);

            return new Dictionary<string, object>
            {
                { "AdditionalMass", GetValueOrDefault(movement.AdditionalMass.Value) },
                { "AdditionalInertia", GetValueOrDefault(movement.AdditionalInertia.Value) },
                { "AdditionalForce", GetValueOrDefault(movement.AdditionalForce.Value) },
                { "AdditionalTorque", GetValueOrDefault(movement.AdditionalTorque.Value) },
                { "AdditionalAngle", GetValueOrDefault(movement.AdditionalAngle.Value) },
                { "PauseType", movement.PauseType },
                { "IsPauseOnly", isPauseOnly },
                { "PolarDistance", GetValueOrDefault(movement.PolarDistance.Value) },
                { "PolarAngle", GetValueOrDefault(movement.PolarAngle.Value) }
            };
        }

        /// <summary>
        /// Empty (NaN) inputs are treated as 0.
        /// </summary>
        private static double GetValueOrDefault(double value)
        {
            return double.IsNaN(value) ? 0 : value;
        }

        private static void SetValueForCalculatedValue(PinableDouble property, double calculatedValue)
        {
            if (!property.IsEditable)
            {
                property.Value = calculatedValue;
            }
        }

        /// <summary>
        /// Editable fields keep the user's entry and get the computed number as attained value when
        /// it differs. Non-editable fields take the computed number and lose any attained value.
        /// Example: entered Duration 2.0 and computed 2.05 give Value 2.0 and AttainedValue 2.05.
        /// </summary>
        private static void SetValues(PinableDouble property, double calculatedValue)
        {
            SetValueForCalculatedValue(property, calculatedValue);
            SetAttainedValue(property, calculatedValue);
        }

        private static void SetAttainedValue(PinableDouble property, double calculatedValue)
        {
            // Compared with Compare.Double.IsEqual at argument 7; an equal result clears any
            // attained value.
            if (property.IsEditable && !Compare.Double.IsEqual(property.Value, calculatedValue, 7))
            {
                property.AttainedValue = calculatedValue;
                return;
            }

            ClearAttainedValue(property);
        }

        /// <summary>
        /// Recomputes the significance of twelve fields from their current values, after all values
        /// of the pass are final.
        /// </summary>
        private static void SetSignificances(MotionProfileMovement movement)
        {
            var szDistance = CreateSzDouble(movement.Distance.Value);
            var szDuration = CreateSzDouble(movement.Duration.Value);
            var szMaxVelocity = CreateSzDouble(movement.MaxVelocity.Value);
            var szAcceleration = CreateSzDouble(movement.Acceleration.Value);
            var szDeceleration = CreateSzDouble(movement.Deceleration.Value);
            var szPosition = CreateSzDouble(movement.Position.Value);
            var szAccTime = CreateSzDouble(movement.AccelerationTime.Value);
            var szConstTime = CreateSzDouble(movement.ConstantTime.Value);
            var szDeceTime = CreateSzDouble(movement.DecelerationTime.Value);
            var szCumulatedTime = CreateSzDouble(movement.CumulatedTime.Value);
            var szJerk = CreateSzDouble(movement.Jerk.Value);
            var szRoundingTime = CreateSzDouble(movement.RoundingTime.Value);

            SetNecessarySignificanceToProperty(movement.Distance, szDistance);
            SetNecessarySignificanceToProperty(movement.Duration, szDuration);
            SetNecessarySignificanceToProperty(movement.MaxVelocity, szMaxVelocity);
            SetNecessarySignificanceToProperty(movement.Acceleration, szAcceleration);
            SetNecessarySignificanceToProperty(movement.Deceleration, szDeceleration);
            SetNecessarySignificanceToProperty(movement.Position, szPosition);
            SetNecessarySignificanceToProperty(movement.AccelerationTime, szAccTime);
            SetNecessarySignificanceToProperty(movement.ConstantTime, szConstTime);
            SetNecessarySignificanceToProperty(movement.DecelerationTime, szDeceTime);
            SetNecessarySignificanceToProperty(movement.CumulatedTime, szCumulatedTime);
            SetNecessarySignificanceToProperty(movement.Jerk, szJerk);
            SetNecessarySignificanceToProperty(movement.RoundingTime, szRoundingTime);
        }

        /// <summary>
        /// The invariant culture gives a point as decimal separator regardless of the current
        /// culture.
        /// </summary>
        private static SZDouble CreateSzDouble(double property)
        {
            return SZDouble.Parse(property.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Exactly one helper assigns, depending on IsEditable. Editable fields get at least three
        /// significant digits, or more when the value has more: SigDigits 5 gives 5, SigDigits 2
        /// gives 3. Non-editable fields get 3.
        /// </summary>
        private static void SetNecessarySignificanceToProperty(PinableDouble property, SZDouble szDoubleProperty)
        {
            SetMinSignificanceIfNecessary(property, szDoubleProperty);
            SetMaxSignificanceToUneditedProperty(property);
        }

        private static void SetMinSignificanceIfNecessary(PinableDouble property, SZDouble szDoubleProperty)
        {
            if (property.IsEditable)
            {
                property.Significance = szDoubleProperty.SigDigits > 3 ? szDoubleProperty.SigDigits : (byte)3;
            }
        }

        private static void SetMaxSignificanceToUneditedProperty(PinableDouble property)
        {
            if (!property.IsEditable)
            {
                property.Significance = 3;
            }
        }

        /// <summary>
        /// A value counts as pinned when it is editable and its pin is visible. Combinations are
        /// tested in a fixed order and the first match wins, so four pinned values give
        /// tTot_s_vMaxIsPinned. Returns noneIsPinned when no triple matches.
        /// </summary>
        public static PinnedCombinations PinnedValues3Pins(MotionProfileMovement movement)
        {
            if (movement.Duration.IsEditable && movement.Duration.IsPinVisible
                && movement.Distance.IsEditable && movement.Distance.IsPinVisible
                && movement.MaxVelocity.IsEditable && movement.MaxVelocity.IsPinVisible)
            {
                return PinnedCombinations.tTot_s_vMaxIsPinned;
            }

            if (movement.Duration.IsEditable && movement.Duration.IsPinVisible
                && movement.Distance.IsEditable && movement.Distance.IsPinVisible
                && movement.Acceleration.IsEditable && movement.Acceleration.IsPinVisible)
            {
                return PinnedCombinations.tTot_s_aMaxIsPinned;
            }

            if (movement.Duration.IsEditable && movement.Duration.IsPinVisible
                && movement.MaxVelocity.IsEditable && movement.MaxVelocity.IsPinVisible
                && movement.Acceleration.IsEditable && movement.Acceleration.IsPinVisible)
            {
                return PinnedCombinations.tTot_vMax_aMaxIsPinned;
            }

            if (movement.Distance.IsEditable && movement.Distance.IsPinVisible
                && movement.MaxVelocity.IsEditable && movement.MaxVelocity.IsPinVisible
                && movement.Acceleration.IsEditable && movement.Acceleration.IsPinVisible)
            {
                return PinnedCombinations.s_vMax_aMaxIsPinned;
            }

            return PinnedCombinations.noneIsPinned;
        }

        /// <summary>
        /// Same rule for pairs, tested in the order shown. With three pinned values the first
        /// matching pair wins: Duration, Distance and MaxVelocity pinned give tTot_s_IsPinned.
        /// </summary>
        private static PinnedCombinations PinnedValues2Pins(MotionProfileMovement movement)
        {
            if (movement.Duration.IsEditable && movement.Duration.IsPinVisible
                && movement.Distance.IsEditable && movement.Distance.IsPinVisible)
            {
                return PinnedCombinations.tTot_s_IsPinned;
            }

            if (movement.Duration.IsEditable && movement.Duration.IsPinVisible
                && movement.MaxVelocity.IsEditable && movement.MaxVelocity.IsPinVisible)
            {
                return PinnedCombinations.tTot_v_IsPinned;
            }

            if (movement.Duration.IsEditable && movement.Duration.IsPinVisible
                && movement.Acceleration.IsEditable && movement.Acceleration.IsPinVisible)
            {
                return PinnedCombinations.tTot_a_IsPinned;
            }

            if (movement.Distance.IsEditable && movement.Distance.IsPinVisible
                && movement.MaxVelocity.IsEditable && movement.MaxVelocity.IsPinVisible)
            {
                return PinnedCombinations.s_v_IsPinned;
            }

            if (movement.Distance.IsEditable && movement.Distance.IsPinVisible
                && movement.Acceleration.IsEditable && movement.Acceleration.IsPinVisible)
            {
                return PinnedCombinations.s_a_IsPinned;
            }

            if (movement.MaxVelocity.IsEditable && movement.MaxVelocity.IsPinVisible
                && movement.Acceleration.IsEditable && movement.Acceleration.IsPinVisible)
            {
                return PinnedCombinations.v_a_IsPinned;
            }

            return PinnedCombinations.noneIsPinned;
        }

        /// <summary>
        /// Deceleration is editable only when Acceleration is editable and pinned, the movement is
        /// not a trapezoid, and the profile shows deceleration. Otherwise it takes Acceleration's
        /// value, so calculators reading Deceleration get the same number. The single &amp;
        /// evaluates both sides but gives the same result as &amp;&amp;.
        /// </summary>
        private static void SetDecelerationEditing(MotionProfileMovement movement, bool isDecelerationVisible)
        {
            movement.Deceleration.IsEditable = movement.Acceleration.IsEditable && movement.Acceleration.IsPinVisible && !movement.Trapezoid.Value & isDecelerationVisible;
            movement.Deceleration.Value = movement.Deceleration.IsEditable ? movement.Deceleration.Value : movement.Acceleration.Value;
        }

        /// <summary>
        /// After the normal write, a positive deceleration with editable Acceleration is shown as
        /// the acceleration value when Deceleration is not editable. Its attained value then
        /// clears, since SetAttainedValue keeps one only for editable fields. Example: Acceleration
        /// entered as 2 and a computed deceleration of 1.8 show Deceleration as 2.
        /// </summary>
        private static void SetDecelerationValue(MotionProfileMovement movement, double decelerationValue)
        {
            SetValues(movement.Deceleration, decelerationValue);

            if (Compare.Double.IsGreater(decelerationValue, 0) && movement.Acceleration.IsEditable)
            {
                movement.Deceleration.Value = movement.Deceleration.IsEditable == false ? movement.Acceleration.Value : movement.Deceleration.Value;
                SetAttainedValue(movement.Deceleration, decelerationValue);
            }
        }

        /// <summary>
        /// Six pairs serve the two-pin triangle, symmetric trapezoid and flying changeover
        /// calculations, four triples serve the general trapezoid, and noneIsPinned is returned
        /// when nothing matches.
        /// </summary>
        public enum PinnedCombinations
        {
            tTot_s_IsPinned,
            tTot_v_IsPinned,
            tTot_a_IsPinned,
            s_v_IsPinned,
            s_a_IsPinned,
            v_a_IsPinned,
            tTot_s_vMaxIsPinned,
            tTot_s_aMaxIsPinned,
            tTot_vMax_aMaxIsPinned,
            s_vMax_aMaxIsPinned,
            noneIsPinned,
        }
    }
}
