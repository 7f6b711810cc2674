/*
 * Moves a rotary load cycle along the drive train. It can add cable tension torque at the gearbox
 * output, carry the cycle through a gearbox or adapter to its input, add motor inertia and tension
 * at the motor shaft, and merge runs of zero-speed segments. Each stage works on two views of the
 * cycle: averaged segments, from which an RMS torque is recomputed, and max-value load points,
 * which carry an operation mode. The point loops build new points in order and give each the
 * previous new point's mode as a hint. They then patch that previous point in place once the
 * current mode is known, and finally wrap from the last point back to the first. Results are new
 * RotaryLoadCycleAtStage objects, but the input instance is returned when there is nothing to
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.LoadCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.Transmission;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadCalculations
{
    /// <summary>
    /// Holds no state; every method works only from its arguments. The helpers that patch points in
    /// place only touch points that were created in the same call and already sit in the result
    /// list.
    /// </summary>
    public static class LoadAtStageCalculatorForLoadCycle
    {
        /// <summary>
        /// Calculates the load with tension torque at the gearbox output, based on the original load cycle and transmission link.
        /// </summary>
        /// <param name="loadOnGearboxOutput">The original load cycle at the gearbox output.</param>
        /// <param name="transmissionLink">The transmission link containing ratio and efficiency information.</param>
        /// <param name="tensionTorqueMotor">maximum tension of the cable</param>
        /// <returns>A new load cycle at stage with the tension torque positive([R/+]).</returns>
        public static ILoadCycleAtStage CalculateLoadWithTensionAtGearboxOutput(
            ILoadCycleAtStage loadOnGearboxOutput,
            ITransmissionLink transmissionLink,
            double? tensionTorqueMotor)
        {
            ArgumentNullException.ThrowIfNull(loadOnGearboxOutput);
            ArgumentNullException.ThrowIfNull(transmissionLink);

            // A missing tension, or one equal to zero within the comparison tolerance, leaves the
            // cycle untouched, and the caller gets back the very same instance rather than a copy.
            if (tensionTorqueMotor == null || Compare.Double.IsEqual(tensionTorqueMotor, 0))
            {
                return loadOnGearboxOutput;
            }

            // Tension given at the motor shaft is scaled to the output side by the ratio. For
            // example, 2 Nm with ratio 10 gives 20 Nm. Each segment and point then applies its own
            // efficiency to this value.
            double tensionTorqueGearboxOutput = tensionTorqueMotor.Value * transmissionLink.Ratio;
            double averageSumPow2 = 0;
            List<ILoadCycleSegment> loadSegmentsWithTorqueOnGearboxOutput =
                new List<ILoadCycleSegment>(loadOnGearboxOutput.LoadSegments.Count);

            foreach (var segment in loadOnGearboxOutput.LoadSegments)
            {
                // Each segment gets its own efficiency-adjusted share of the output tension, so
                // the added amount can differ from segment to segment.
                var segmentWithTorque =
                    ApplyTensionTorqueToSegmentAtOutput(segment, loadOnGearboxOutput.IsFrictionAtStandStill,
                        transmissionLink, tensionTorqueGearboxOutput);
                loadSegmentsWithTorqueOnGearboxOutput.Add(segmentWithTorque);
                averageSumPow2 += Math.Pow(segmentWithTorque.EffectiveWorkLoad, 2);

            }

            // RMS of the new effective workloads: segment torques 3 and 4 give sqrt((9 + 16) / 2)
            // ≈ 3.54. An empty segment list divides 0 by 0 and yields NaN.
            var averageTorque = Math.Sqrt(averageSumPow2 / loadSegmentsWithTorqueOnGearboxOutput.Count);

            // The max-value points are transformed separately and keep their operation modes
            // consistent with the new torques.
            var loadMaxValuesWithTorqueOnGearboxOutput =
                ApplyTensionTorqueToMaxPointsAtOutput(loadOnGearboxOutput.LoadCycle4MaxValues, transmissionLink,
                    tensionTorqueGearboxOutput);

            // Only torque-related values change here; speeds, DeltaT, distance, the friction flag
            // and the model data are copied. MaxStaticWorkLoad gets the output-side tension added
            // with no efficiency applied, and a null value stays null.
            return new RotaryLoadCycleAtStage(
                loadSegmentsWithTorqueOnGearboxOutput, loadMaxValuesWithTorqueOnGearboxOutput, averageTorque,
                loadOnGearboxOutput.AverageWorkSpeed,
                loadOnGearboxOutput.MinConstantWorkSpeed,
                loadOnGearboxOutput.MaxStaticWorkLoad == null
                    ? null
                    : loadOnGearboxOutput.MaxStaticWorkLoad + tensionTorqueGearboxOutput,
                loadOnGearboxOutput.DeltaT,
                loadOnGearboxOutput.Distance,
                loadOnGearboxOutput.IsFrictionAtStandStill,
                loadOnGearboxOutput.MechanicalModelData
            );
        }

        internal static ILoadCycleSegment ApplyTensionTorqueToSegmentAtOutput(ILoadCycleSegment segment, bool applyFriction,
            ITransmissionLink transmissionLink, double tensionTorque)
        {
            // Efficiency is looked up at the segment's own average speed, so it can differ between
            // segments of the same cycle.
            var eta = transmissionLink.GetEfficiency(segment.AverageWorkSpeed);
            // A segment counts as a pause purely because its average speed is zero. In a pause,
            // only the friction flag decides whether eta scales the tension.
            var isPause = Compare.Double.IsEqual(segment.AverageWorkSpeed, 0);

            // With the Indecisive hint, a non-pause segment whose speed times total torque is
            // exactly zero keeps its tension unscaled.
            tensionTorque = ApplyGearboxEtaToTensionTorque(
                loadSpeed: segment.AverageWorkSpeed,
                loadTorque: segment.EffectiveWorkLoad,
                isPause: isPause,
                applyFriction: applyFriction,
                operationMode: OperationMode.Indecisive,//The OperationMode is not relevant for the pause; here a friction eta is applied.
                tensionTorque: tensionTorque,
                eta: eta);

            // The adjusted tension is added to the effective workload, while speed, acceleration
            // and IsWorkLoadOff pass through unchanged.
            return new LoadCycle4DimensioningSegment(segment.AverageWorkSpeed,
                segment.EffectiveWorkLoad + tensionTorque, segment.AverageAcceleration, segment.IsWorkLoadOff);
        }

        internal static ILoadCycle4MaxValues ApplyTensionTorqueToMaxPointsAtOutput(
            ILoadCycle4MaxValues loadMaxValuesOnGearboxOutput,
            ITransmissionLink transmissionLink,
            double tensionTorqueGearboxOutput)
        {
            // An empty point list returns the same instance. This also keeps the index-0 and
            // last-index accesses after the loop from running on an empty list.
            if (loadMaxValuesOnGearboxOutput.LoadPoints4MaxValues.Count == 0)
            {
                return loadMaxValuesOnGearboxOutput;
            }

            // Holds the last newly built point, not the source point. It supplies the mode hint
            // for the next point and is the object patched in place once that next point's mode is
            // known.
            LoadPoint4MaxValues previousPoint = null;

            List<LoadPoint4MaxValues> loadPointsWithTorqueOnGearboxOutput =
                new List<LoadPoint4MaxValues>(loadMaxValuesOnGearboxOutput.LoadPoints4MaxValues.Count);

            for (var i = 0; i < loadMaxValuesOnGearboxOutput.LoadPoints4MaxValues.Count; i++)
            {
                var point = loadMaxValuesOnGearboxOutput.LoadPoints4MaxValues[i];
                // Pause status comes from the max-value cycle's own IsPointInPause, not from a
                // zero speed as in the segment path.
                var isPause = loadMaxValuesOnGearboxOutput.IsPointInPause(i);

                // Efficiency is looked up at each point's own work speed, as for the segments.
                var eta = transmissionLink.GetEfficiency(point.WorkSpeed);

                //Apply operation mode
                var previousOperationMode = previousPoint?.OperationMode ?? OperationMode.Indecisive;
                // The first point has no predecessor and uses Indecisive as its hint. Its mode is
                // revisited after the loop against the last point.
                var tensionTorqueWithEta = ApplyGearboxEtaToTensionTorque(
                    loadSpeed: point.WorkSpeed,
                    loadTorque: point.WorkLoad,
                    isPause: isPause,
                    applyFriction: loadMaxValuesOnGearboxOutput.IsFrictionAtStandStill,
                    operationMode: previousOperationMode,
                    tensionTorque: tensionTorqueGearboxOutput,
                    eta: eta);

                // Example: workload 10, speed 100, tension 5 and eta 0.9 give a positive product
                // 1500, so the tension becomes 4.5 and the new workload 14.5.
                var newWorkLoad = point.WorkLoad + tensionTorqueWithEta;

                // Every other field is copied from the source point; only the workload and the
                // recomputed operation mode differ.
                var toAdd = new LoadPoint4MaxValues(
                    newWorkLoad,
                    point.WorkSpeed,
                    point.Acceleration,
                    point.WorkLoadDueToGravityRegenerative,
                    point.WorkLoadDueToFrictionRegenerative,
                    point.WorkLoadDueToGravityWithoutEfficiency,
                    point.WorkLoadDueToFrictionWithoutEfficiency,
                    point.TotalEfficiency,
                    point.Inertia,
                    point.IsWorkLoadOff,
                    point.IndexOfMovement,
                    CommonLoadCalculations.DetermineOperationMode(
                        point.WorkSpeed,
                        newWorkLoad,
                        isPause,
                        previousOperationMode));

                loadPointsWithTorqueOnGearboxOutput.Add(toAdd);

                // The pause flag belongs to the point that is about to be patched, which is the
                // predecessor. For i = 0 the index wraps to the last point, but the call below
                // then does nothing because previousPoint is still null.
                var isPreviousPausePoint =
                    loadMaxValuesOnGearboxOutput
                        .IsPointInPause(i > 0
                            ? i - 1
                            : loadMaxValuesOnGearboxOutput.LoadPoints4MaxValues
                                .Count - 1); // Wir beziehen die Pause auf den Vorgänger

                // The current point's mode is only known at this step, so a predecessor left
                // Indecisive can now be reworked with it. Its workload and mode change in place
                // inside the result list.
                UpdateLoadPointTensionTorqueIfNecessary(previousPoint, toAdd, transmissionLink,isPreviousPausePoint,
                    loadMaxValuesOnGearboxOutput.IsFrictionAtStandStill, tensionTorqueGearboxOutput);
                // Moves on with the new point so that the next iteration reads its mode and
                // patches it if needed.
                previousPoint = toAdd;
            }

            // Closes the cycle as periodic: the first point is reworked against the last point's
            // mode. The pause flag passed is that of point 0, the point being patched.
            bool isLoadCycleInPause = loadMaxValuesOnGearboxOutput.IsPointInPause(0);
            UpdateLoadPointTensionTorqueIfNecessary(loadPointsWithTorqueOnGearboxOutput[0],
                loadPointsWithTorqueOnGearboxOutput[loadPointsWithTorqueOnGearboxOutput.Count - 1],
                transmissionLink,
                isLoadCycleInPause,
                loadMaxValuesOnGearboxOutput.IsFrictionAtStandStill,
                tensionTorqueGearboxOutput);

            // A fresh max-value container is built from the new points and keeps the source's
            // friction-at-standstill flag.
            return LoadCycle4DimensioningMaxValues.CreateLoadCycle4MaxValues(loadPointsWithTorqueOnGearboxOutput,
                loadMaxValuesOnGearboxOutput.IsFrictionAtStandStill);
        }

        /// <summary>
        /// Reworks the tension part of an Indecisive point once a neighbour with a definite mode is
        /// known. It returns early for a missing point, a pause, a point that already has a mode,
        /// or a neighbour that is itself Indecisive.
        /// </summary>
        private static void UpdateLoadPointTensionTorqueIfNecessary(
            LoadPoint4MaxValues point2Update,
            ILoadPoint4MaxValues updatingPoint,
            ITransmissionLink transmissionLink,
            bool isUpdatePause,
            bool applyFriction,
            double originalTensionTorque)
        {
            if (point2Update == null)
            {
                return;
            }

            if (isUpdatePause)
            {
                return;
            }

            if (point2Update.OperationMode != OperationMode.Indecisive)
            {
                //No need to update other operation modes
                return;
            }

            if (updatingPoint.OperationMode == OperationMode.Indecisive)
            {
                // When the updatingPoint in N_M_TOOL, the originalTensionTorque is already applied.
                return;
            }

            // Efficiency is taken at the patched point's own speed, matching the first pass.
            var eta = transmissionLink.GetEfficiency(point2Update.WorkSpeed);
            var tensionTorqueGearboxInput = ApplyGearboxEtaToTensionTorque(
                loadSpeed: point2Update.WorkSpeed,
                loadTorque: point2Update.WorkLoad,
                isPause: isUpdatePause,//cannot be pause since the point in pause does not have any positive or negative OperationMode.
                applyFriction: applyFriction,
                operationMode: updatingPoint.OperationMode,
                tensionTorque: originalTensionTorque,
                eta: eta);

            // Removes the unscaled tension and adds the one scaled by the neighbour's mode.
            // Example: at speed 0 outside a pause the product is zero, so the mode decides. A
            // workload of 15 with tension 5, a Motoring neighbour and eta 0.9 gives 15 - 5 + 4.5 =
            // 14.5.
            var newWorkLoad = point2Update.WorkLoad - originalTensionTorque + tensionTorqueGearboxInput;

            // The mode is recomputed from the new workload, with the neighbour's mode as the hint
            // for the undecided case.
            var newOperationMode = CommonLoadCalculations.DetermineOperationMode(
                point2Update.WorkSpeed,
                newWorkLoad,
                isUpdatePause,
                updatingPoint.OperationMode);

            // Mutates a point already stored in the result list, so the change shows up in the
            // returned cycle without re-adding it.
            point2Update.UpdateWorkloadAndOperationMode(newWorkLoad, newOperationMode);
        }

        /// <summary>
        /// Applies the gearbox efficiency to the tension torque based on the operation mode rules
        /// </summary>
        internal static double ApplyGearboxEtaToTensionTorque(
            double loadSpeed,
            double loadTorque,
            bool isPause,
            bool applyFriction,
            OperationMode operationMode,
            double tensionTorque,
            double eta)
        {
            // In a pause, the tension is scaled by eta only when friction at standstill applies;
            // otherwise it passes unchanged whatever operationMode says.
            if (isPause)
            {
                //No negative or positive operationMode is assigned in the pause.
                if (applyFriction)
                {
                    // Multiplying by eta, which is typically at most 1, lowers the tension carried
                    // through a pause with friction.
                    tensionTorque *= eta;
                }
            }
            else if (Compare.Double.IsLower(loadSpeed * (loadTorque + tensionTorque), 0))
            {
                //--------------M_n+M_Z_standstill
                //-------------O--------
                //------M_work----------
                //--------X-------------
                //-----------N_work------
                //generator operation mode; => M divide by eta
                tensionTorque /= eta;
            }
            else if (Compare.Double.IsGreater(loadSpeed * (loadTorque + tensionTorque), 0))
            {
                //--------------M_n+M_Z_standstill
                //--------------------O
                //-------------------/
                //----------------X-----
                //----M_work------------
                //-------N_work----------
                //motor operation mode => M multiply with eta
                tensionTorque *= eta;
            }
            else
            {
                // Reached only outside a pause when speed times total torque is zero, for example
                // at speed exactly 0 or when load and tension cancel. The hint then decides, and
                // Indecisive matches neither branch, so the tension is returned unscaled.
                if (operationMode == OperationMode.Motoring)
                {
                    tensionTorque *= eta;
                }

                if (operationMode == OperationMode.Regenerative)
                {
                    tensionTorque /= eta;
                }
            }

            // Examples with eta 0.9 and tension 5: speed 100 and load -20 give a product of -1500,
            // so the result is 5 / 0.9 ≈ 5.56. Speed 100 and load 10 give 1500, so the result is
            // 4.5.
            return tensionTorque;
        }

        /// <summary>
        /// In the gearbox the Load is divided by ratio and the average speed is multiplied with ratio.
        /// In addition the effective WorkLoad is divided by efficiency.
        /// </summary>
        /// <returns>the loadCycle with torque applied gearbox Input</returns>
        public static ILoadCycleAtStage CalculateLoadOnGearboxInput(
            ILoadCycleAtStage loadOnGearboxOutput,
            ITransmissionLink transmissionLink)
        {
            ArgumentNullException.ThrowIfNull(loadOnGearboxOutput);
            ArgumentNullException.ThrowIfNull(transmissionLink);

            // averageSpeedSumPow2 sums absolute speeds, not squares. So averageSpeed below is a
            // plain mean of |speed|, while torque is an RMS.
            double averageSpeedSumPow2 = 0;
            double averageTorqueSumPow2 = 0;
            int countOfNoPause = 0;
            List<ILoadCycleSegment> loadSegmentsWithTorqueOnGearboxInput =
                new List<ILoadCycleSegment>(loadOnGearboxOutput.LoadSegments.Count);

            foreach (var loadSegment in loadOnGearboxOutput.LoadSegments)
            {
                // Each segment goes through the link's CalculateInput with an Indecisive hint, and
                // pause is detected by zero speed.
                var newLoadSegment = ApplyGearBox2OneSegment(loadSegment, loadOnGearboxOutput.IsFrictionAtStandStill, transmissionLink);

                loadSegmentsWithTorqueOnGearboxInput.Add(newLoadSegment);
                averageTorqueSumPow2 += Math.Pow(newLoadSegment.EffectiveWorkLoad, 2);
                averageSpeedSumPow2 += Math.Abs(newLoadSegment.AverageWorkSpeed);
                // Incremented on every iteration, so it always equals the number of segments.
                countOfNoPause++;
            }

            // Example: input torques 2 and -4 give sqrt((4 + 16) / 2) ≈ 3.16, and absolute speeds
            // 1500 and 500 average to 1000. An empty list makes both values NaN.
            var averageTorque = Math.Sqrt(averageTorqueSumPow2 / loadSegmentsWithTorqueOnGearboxInput.Count);
            var averageSpeed = averageSpeedSumPow2 / countOfNoPause;

            double? minConstantWorkSpeed = null;

            if (loadOnGearboxOutput.MinConstantWorkSpeed != null)
            {
                // Speed scales up by the ratio: 300 at the output with ratio 5 becomes 1500 at the
                // input. A null value stays null.
                minConstantWorkSpeed = loadOnGearboxOutput.MinConstantWorkSpeed.Value * transmissionLink.Ratio;
            }

            // torque is multiplied by efficiency hence multiplied by ratio is not correct.
            double? maxStaticTorque = null;
            if (loadOnGearboxOutput.MaxStaticWorkLoad != null)
            {
                // Static torque is only divided by the ratio, with no efficiency applied: 50 with
                // ratio 5 gives 10.
                maxStaticTorque = loadOnGearboxOutput.MaxStaticWorkLoad.Value / transmissionLink.Ratio;
            }

            var loadMaxValuesWithTorqueOnGearboxInput = ApplyGearboxToLoadCycle4MaxValues(
                loadOnGearboxOutput.LoadCycle4MaxValues, transmissionLink);

            double distanceIfPossible = 1; //Only required for LinearMotor

            // A null MechanicalModelData or any other model type fails the pattern and keeps the
            // distance at 1. Only RotaryModel data divides the output distance by the ratio.
            if (loadOnGearboxOutput.MechanicalModelData is { ModelType: ModelType.RotaryModel })
            {
                //Only required for LinearMotor
                distanceIfPossible = loadOnGearboxOutput.Distance / transmissionLink.Ratio;
            }

            // DeltaT, the friction flag and the model data carry over unchanged, and the new
            // max-value points come from ApplyGearboxToLoadCycle4MaxValues.
            return new RotaryLoadCycleAtStage(
                loadSegmentsWithTorqueOnGearboxInput, loadMaxValuesWithTorqueOnGearboxInput,
                averageTorque, averageSpeed,
                minConstantWorkSpeed,
                maxStaticTorque,
                loadOnGearboxOutput.DeltaT,
                distanceIfPossible,//Only required for LinearMotor
                loadOnGearboxOutput.IsFrictionAtStandStill,
                loadOnGearboxOutput.MechanicalModelData);
        }

        /// <summary>
        /// Mirrors the tension point loop above. Each point goes through ApplyGearBox2OnePoint
        /// instead, and the in-place rework uses UpdateLoadPointTorqueIfNecessary.
        /// </summary>
        internal static ILoadCycle4MaxValues ApplyGearboxToLoadCycle4MaxValues(
            ILoadCycle4MaxValues loadPointsOnGearboxOutput, ITransmissionLink transmissionLink)
        {
            // An empty list returns the same instance and protects the first and last index
            // accesses after the loop.
            if (loadPointsOnGearboxOutput.LoadPoints4MaxValues.Count == 0)
            {
                return loadPointsOnGearboxOutput;
            }

            LoadPoint4MaxValues previousPoint = null;

            List<LoadPoint4MaxValues> loadPointsWithTorqueOnGearboxInput =
                new List<LoadPoint4MaxValues>(loadPointsOnGearboxOutput.LoadPoints4MaxValues.Count);

            for (var i = 0; i < loadPointsOnGearboxOutput.LoadPoints4MaxValues.Count; i++)
            {
                var point = loadPointsOnGearboxOutput.LoadPoints4MaxValues[i];
                var isPause = loadPointsOnGearboxOutput.IsPointInPause(i);

                // The previous new point's mode is the hint for this point's input-side mode; the
                // first point gets Indecisive.
                LoadPoint4MaxValues toAdd = ApplyGearBox2OnePoint(point, isPause, loadPointsOnGearboxOutput.IsFrictionAtStandStill, previousPoint, transmissionLink);

                loadPointsWithTorqueOnGearboxInput.Add(toAdd);

                // The flag refers to the predecessor that may be patched next; for i = 0 it wraps
                // to the last index, where the null predecessor makes the call a no-op.
                var isPreviousPausePoint =
                    loadPointsOnGearboxOutput
                        .IsPointInPause(i > 0
                            ? i - 1
                            : loadPointsOnGearboxOutput.LoadPoints4MaxValues.Count -
                              1); // Wir beziehen die Pause auf den Vorgänger

                // Patches the predecessor only after this point's mode exists, in place in the
                // result list.
                UpdateLoadPointTorqueIfNecessary(previousPoint, toAdd, transmissionLink, isPreviousPausePoint,
                    loadPointsOnGearboxOutput.IsFrictionAtStandStill);
                previousPoint = toAdd;
            }

            // Wrap-around: point 0 is reworked against the last point's mode unless point 0 itself
            // lies in a pause.
            bool isLoadCycleInPause = loadPointsOnGearboxOutput.IsPointInPause(0);
            UpdateLoadPointTorqueIfNecessary(loadPointsWithTorqueOnGearboxInput[0],
                loadPointsWithTorqueOnGearboxInput[loadPointsWithTorqueOnGearboxInput.Count - 1],
                transmissionLink,
                isLoadCycleInPause,
                loadPointsOnGearboxOutput.IsFrictionAtStandStill);

            return LoadCycle4DimensioningMaxValues.CreateLoadCycle4MaxValues(loadPointsWithTorqueOnGearboxInput,
                loadPointsOnGearboxOutput.IsFrictionAtStandStill);
        }

        /// <summary>
        /// Same guards as the tension variant: it acts only on a non-pause Indecisive point whose
        /// neighbour has a definite mode.
        /// </summary>
        private static void UpdateLoadPointTorqueIfNecessary(
            LoadPoint4MaxValues point2Update,
            ILoadPoint4MaxValues updatingPoint,
            ITransmissionLink transmissionLink,
            bool isUpdatePause,
            bool applyFriction)
        {
            if (point2Update == null)
            {
                return;
            }

            if (isUpdatePause)
            {
                return;
            }

            if (point2Update.OperationMode != OperationMode.Indecisive)
            {
                //No need to update other operation modes
                return;
            }

            if (updatingPoint.OperationMode == OperationMode.Indecisive)
            {
                return;
            }

            var eta = transmissionLink.GetEfficiency(point2Update.WorkSpeed);
            // Builds a one-to-one link with the same stage and inertia and an efficiency fixed at
            // the point's speed. Ratio 1 is used because the point was already transformed once
            // and only the efficiency step is redone.
            var newTransmissionLink = new TransmissionLink(transmissionLink.Stage, 1d, transmissionLink.Inertia, eta);
            // The neighbour's mode is passed as the hint, so an undecided point takes its
            // efficiency direction from the neighbour.
            var valuesToTransmit = newTransmissionLink.CalculateInput(
                new ValuesToTransmit(point2Update.WorkSpeed, point2Update.WorkLoad, point2Update.Acceleration,
                    updatingPoint.OperationMode),
                isUpdatePause,
                applyFriction);

            // Workload and mode are replaced with CalculateInput's result, while the point's speed
            // and acceleration stay as they were.
            point2Update.UpdateWorkloadAndOperationMode(valuesToTransmit.Torque, valuesToTransmit.OperationMode);
        }

        /// <summary>
        /// Apply gear box on one LoadPoint in pause or not in pause.
        /// </summary>
        /// <param name="originalPoint">load power</param>
        /// <param name="isPause">indicate the load is not in pause</param>
        /// <param name="applyFriction">indicate the load power includes friction power as well</param>
        /// <param name="previousPoint">The point before</param>
        /// <param name="transmissionLink">information about the transmission</param>
        public static LoadPoint4MaxValues ApplyGearBox2OnePoint(ILoadPoint4MaxValues originalPoint, bool isPause,
            bool applyFriction, ILoadPoint4MaxValues previousPoint, ITransmissionLink transmissionLink)
        {
            // A null point yields null rather than an exception, but a null link still throws.
            if (originalPoint == null)
            {
                return null;
            }

            ArgumentNullException.ThrowIfNull(transmissionLink);

            // Calculate values according to work direction
            var totalPowerValuesToCalculate = new ValuesToTransmit(originalPoint.WorkSpeed, originalPoint.WorkLoad,
                originalPoint.Acceleration, previousPoint?.OperationMode ?? OperationMode.Indecisive);
            // The total workload uses the previous point's mode, or Indecisive when there is none,
            // as the hint for CalculateInput.
            var preCalculatedTotalPower =
                transmissionLink.CalculateInput(totalPowerValuesToCalculate, isPause, applyFriction);

            // Calculate generator regenerative powers
            var regenGravityValuesToCalculate = new ValuesToTransmit(0, originalPoint.WorkLoadDueToGravityRegenerative,
                0, OperationMode.Regenerative);
            // The regenerative gravity and friction parts are transmitted with speed and
            // acceleration 0 and a forced Regenerative mode.
            var preCalculatedRegenGravity =
                transmissionLink.CalculateInput(regenGravityValuesToCalculate, isPause, applyFriction);

            var regenFrictionValuesToCalculate = new ValuesToTransmit(0,
                originalPoint.WorkLoadDueToFrictionRegenerative, 0, OperationMode.Regenerative);
            var preCalculatedRegenFriction =
                transmissionLink.CalculateInput(regenFrictionValuesToCalculate, isPause, applyFriction);

            var regenGravityValuesToCalculate2 = new ValuesToTransmit(0, originalPoint.WorkLoadDueToGravityRegenerative,
                0, OperationMode.Indecisive);
            // The same regenerative torques are transmitted again with an Indecisive hint. These
            // results fill the two without-efficiency positions of the new point.
            var preCalculatedRegenGravity2 =
                transmissionLink.CalculateInput(regenGravityValuesToCalculate2, isPause, applyFriction);

            var regenFrictionValuesToCalculate2 = new ValuesToTransmit(0,
                originalPoint.WorkLoadDueToFrictionRegenerative, 0, OperationMode.Indecisive);
            var preCalculatedRegenFriction2 =
                transmissionLink.CalculateInput(regenFrictionValuesToCalculate2, isPause, applyFriction);

            // Efficiencies multiply along the chain, with eta taken at the output-side speed. For
            // example, 0.9 so far times 0.95 for this link gives 0.855.
            var totalEfficiency = originalPoint.TotalEfficiency *
                                  transmissionLink.GetEfficiency(originalPoint.WorkSpeed);
            // Load inertia is reflected through the square of the ratio, and the link's own
            // inertia is added. For example, 0.02 with ratio 10 and link inertia 0.001 gives
            // 0.0002 + 0.001 = 0.0012.
            var inertia = originalPoint.Inertia / Math.Pow(transmissionLink.Ratio, 2) + transmissionLink.Inertia;

            // Speed, acceleration and mode come from CalculateInput's result for the total load,
            // while IsWorkLoadOff and IndexOfMovement are kept from the source.
            return new LoadPoint4MaxValues(
                preCalculatedTotalPower.Torque,
                preCalculatedTotalPower.Speed,
                preCalculatedTotalPower.Acceleration,
                preCalculatedRegenGravity.Torque,
                preCalculatedRegenFriction.Torque,
                preCalculatedRegenGravity2.Torque,
                preCalculatedRegenFriction2.Torque,
                totalEfficiency,
                inertia,
                originalPoint.IsWorkLoadOff,
                originalPoint.IndexOfMovement,
                preCalculatedTotalPower.OperationMode);
        }

        /// <summary>
        /// Sends one segment through CalculateInput with an Indecisive hint because segments carry
        /// no mode; frictionInPause is passed as the friction flag.
        /// </summary>
        private static ILoadCycleSegment ApplyGearBox2OneSegment(ILoadCycleSegment segment, bool frictionInPause,
            ITransmissionLink transmissionLink)
        {
            // A segment is a pause only when its average speed equals zero within the comparison
            // tolerance.
            var isPause = Compare.Double.IsEqual(segment.AverageWorkSpeed, 0);

            var valuesToCalculateForSegment = new ValuesToTransmit(segment.AverageWorkSpeed,
                segment.EffectiveWorkLoad,
                segment.AverageAcceleration,
                OperationMode.Indecisive);

            var newTransmissionLink = transmissionLink.CalculateInput(valuesToCalculateForSegment, isPause,
                frictionInPause);
            // Speed, torque and acceleration all come from the transmitted values, while
            // IsWorkLoadOff is carried over.
            return new LoadCycle4DimensioningSegment(newTransmissionLink.Speed, newTransmissionLink.Torque,
                newTransmissionLink.Acceleration, segment.IsWorkLoadOff);
        }

        /// <summary>
        /// Transforms segments and max-value points exactly like the gearbox path. However, it
        /// copies the average speed, min constant speed, max static load and distance unchanged
        /// instead of scaling them by the ratio.
        /// </summary>
        public static ILoadCycleAtStage CalculateLoadOnAdapterInput(ILoadCycleAtStage loadOnAdapterOutput,
            ITransmissionLink transmissionLink)
        {
            ArgumentNullException.ThrowIfNull(loadOnAdapterOutput);

            double averageTorqueSumPow2 = 0;
            List<ILoadCycleSegment> loadSegmentsOnAdapterInput =
                new List<ILoadCycleSegment>(loadOnAdapterOutput.LoadSegments.Count);

            foreach (var loadSegment in loadOnAdapterOutput.LoadSegments)
            {
                var newLoadSegment = ApplyGearBox2OneSegment(loadSegment, loadOnAdapterOutput.IsFrictionAtStandStill, transmissionLink);

                loadSegmentsOnAdapterInput.Add(newLoadSegment);
                // Only torque is accumulated here, since the speed values are copied from the
                // output side.
                averageTorqueSumPow2 += Math.Pow(newLoadSegment.EffectiveWorkLoad, 2);
            }

            var loadMaxValuesWithTorqueOnGearboxInput =
                ApplyGearboxToLoadCycle4MaxValues(loadOnAdapterOutput.LoadCycle4MaxValues, transmissionLink);

            // RMS of the new segment torques; an empty segment list gives NaN.
            var averageEffectiveTorque = Math.Sqrt(averageTorqueSumPow2 / loadSegmentsOnAdapterInput.Count);
            return new RotaryLoadCycleAtStage(
                loadSegmentsOnAdapterInput,
                loadMaxValuesWithTorqueOnGearboxInput,
                averageEffectiveTorque,
                loadOnAdapterOutput.AverageWorkSpeed,
                loadOnAdapterOutput.MinConstantWorkSpeed,
                loadOnAdapterOutput.MaxStaticWorkLoad,
                loadOnAdapterOutput.DeltaT,
                loadOnAdapterOutput.Distance,
                loadOnAdapterOutput.IsFrictionAtStandStill,
                loadOnAdapterOutput.MechanicalModelData);
        }

        /// <summary>
        /// Moves max-value points from the gearbox input to the motor shaft. It adds the torque
        /// needed to accelerate the motor inertia and the motor tension, sums the inertias, and
        /// settles modes, patching only the predecessor's mode and never its workload.
        /// </summary>
        public static ILoadCycle4MaxValues ApplyMotorToLoadCycle4MaxValues(
            ILoadCycle4MaxValues loadPointsOnGearBoxInput,
            SZDouble motorInertia,
            double tensionTorqueMotor)
        {
            if (loadPointsOnGearBoxInput.LoadPoints4MaxValues.Count == 0)
            {
                return loadPointsOnGearBoxInput;
            }

            LoadPoint4MaxValues previousPoint = null;
            var isPreviousPause = false; //The original loadPointsOnGearBoxInput cannot start with a pause. Hence no check required.
            List<LoadPoint4MaxValues> loadPointsOnMotorInput =
                new List<LoadPoint4MaxValues>(loadPointsOnGearBoxInput.LoadPoints4MaxValues.Count);
            for (var i = 0; i < loadPointsOnGearBoxInput.LoadPoints4MaxValues.Count; i++)
            {
                var point = loadPointsOnGearBoxInput.LoadPoints4MaxValues[i];
                bool isPause = loadPointsOnGearBoxInput.IsPointInPause(i);

                // AddMomentOfInertia receives the workload, the acceleration and
                // motorInertia.Value. tensionTorqueMotor is then added to its result in full, with
                // no efficiency at this stage.
                var newLoad = CommonLoadCalculations.AddMomentOfInertia(point.WorkLoad, point.Acceleration,
                                  motorInertia.Value) +
                              tensionTorqueMotor;

                // Inertias add directly: 0.0012 at the gearbox input plus a motor inertia of 0.003
                // gives 0.0042.
                var newInertia = point.Inertia + motorInertia.Value;
                // The mode comes from the new load, with the previous new point's mode as the hint
                // for the undecided case.
                OperationMode operationMode = CommonLoadCalculations.DetermineOperationMode(point.WorkSpeed, newLoad,
                    isPause, previousPoint?.OperationMode ?? OperationMode.Indecisive);

                var toAdd = new LoadPoint4MaxValues(
                    newLoad,
                    point.WorkSpeed,
                    point.Acceleration,
                    point.WorkLoadDueToGravityRegenerative,
                    point.WorkLoadDueToFrictionRegenerative,
                    point.WorkLoadDueToGravityWithoutEfficiency,
                    point.WorkLoadDueToFrictionWithoutEfficiency,
                    point.TotalEfficiency,
                    newInertia,
                    point.IsWorkLoadOff,
                    point.IndexOfMovement,
                    operationMode);

                loadPointsOnMotorInput.Add(toAdd);
                // Uses the pause flag tracked from the previous iteration instead of a wrapped
                // lookup as in the gearbox loops. For i = 0 the predecessor is null, so nothing
                // happens.
                UpdateOperationModeIfNecessary(previousPoint, isPreviousPause, operationMode);

                isPreviousPause = isPause;
                previousPoint = toAdd;
            }

            // Wrap-around: the first point takes the last point's mode as its hint, and is skipped
            // if point 0 is a pause.
            var isLoadCycleInPause = loadPointsOnGearBoxInput.IsPointInPause(0);
            UpdateOperationModeIfNecessary(loadPointsOnMotorInput[0], isLoadCycleInPause,
                loadPointsOnMotorInput[loadPointsOnMotorInput.Count - 1].OperationMode);

            return LoadCycle4DimensioningMaxValues.CreateLoadCycle4MaxValues(loadPointsOnMotorInput,
                loadPointsOnGearBoxInput.IsFrictionAtStandStill);
        }

        /// <summary>
        /// Re-evaluates only an Indecisive, non-pause predecessor, with the new mode as the hint.
        /// Its workload is written back unchanged, so only the mode can move.
        /// </summary>
        private static void UpdateOperationModeIfNecessary(LoadPoint4MaxValues previousLoadPoint,
            bool isPreviousPause, OperationMode newOperation)
        {
            if (previousLoadPoint != null && isPreviousPause == false &&
                previousLoadPoint.OperationMode == OperationMode.Indecisive &&
                newOperation != OperationMode.Indecisive)
            {
                var newOperationPreviousPoint =
                    CommonLoadCalculations.DetermineOperationMode(previousLoadPoint.WorkSpeed,
                        previousLoadPoint.WorkLoad,
                        isPreviousPause,
                        newOperation);
                previousLoadPoint.UpdateWorkloadAndOperationMode(previousLoadPoint.WorkLoad, newOperationPreviousPoint);
            }
        }


        /// <summary>
        /// Adds the motor inertia torque and the tension to every segment and recomputes the RMS
        /// torque. Speeds, DeltaT, distance and model data are copied, and MaxStaticWorkLoad gets
        /// the tension added when present.
        /// </summary>
        public static ILoadCycleAtStage CalculateLoadOnMotor(ILoadCycleAtStage loadOnGearBoxInput,
            SZDouble motorInertia, double tensionTorqueMotor)
        {
            ArgumentNullException.ThrowIfNull(loadOnGearBoxInput);

            List<ILoadCycleSegment> loadSegmentsOnMotorInput =
                new List<ILoadCycleSegment>(loadOnGearBoxInput.LoadSegments.Count);

            double averageTorqueSumPow2 = 0;
            foreach (var loadSegment in loadOnGearBoxInput.LoadSegments)
            {
                // The same inertia-plus-tension rule as for the max-value points, applied with
                // each segment's average acceleration.
                var newLoad =
                    CommonLoadCalculations.AddMomentOfInertia(loadSegment.EffectiveWorkLoad,
                        loadSegment.AverageAcceleration,
                        motorInertia.Value) + tensionTorqueMotor;
                loadSegmentsOnMotorInput.Add(new LoadCycle4DimensioningSegment(
                    loadSegment.AverageWorkSpeed, newLoad, loadSegment.AverageAcceleration,
                    loadSegment.IsWorkLoadOff));
                // Example: new loads 6 and -8 give an RMS of sqrt((36 + 64) / 2) ≈ 7.07; an empty
                // list gives NaN.
                averageTorqueSumPow2 += Math.Pow(newLoad, 2);
            }

            var loadMaxValuesWithTorqueOnGearboxInput = ApplyMotorToLoadCycle4MaxValues(
                loadOnGearBoxInput.LoadCycle4MaxValues, motorInertia, tensionTorqueMotor);

            var averageTorque = Math.Sqrt(averageTorqueSumPow2 / loadSegmentsOnMotorInput.Count);
            return new RotaryLoadCycleAtStage(
                loadSegmentsOnMotorInput,
                loadMaxValuesWithTorqueOnGearboxInput,
                averageTorque,
                loadOnGearBoxInput.AverageWorkSpeed,
                loadOnGearBoxInput.MinConstantWorkSpeed,
                loadOnGearBoxInput.MaxStaticWorkLoad == null
                    ? null
                    : loadOnGearBoxInput.MaxStaticWorkLoad + tensionTorqueMotor,
                loadOnGearBoxInput.DeltaT,
                loadOnGearBoxInput.Distance,
                loadOnGearBoxInput.IsFrictionAtStandStill,
                loadOnGearBoxInput.MechanicalModelData
            );
        }

        /// <summary>
        /// Predicts how many segments ReduceSegmentsInPause will produce. Zero-speed runs are
        /// grouped greedily from the front into threes, each group of two or three becomes one
        /// segment, and single zeros stay as they are.
        /// </summary>
        public static int GetReducedSegmentCount(IReadOnlyList<ILoadCycleSegment> loadSegments)
        {
            if (loadSegments == null)
            {
                return 0;
            }

            // Starts from the full count and subtracts for every group that gets merged; a null
            // list counts as 0.
            int reducedSegmentCount = loadSegments.Count();
            int pauseCount = 0;

            foreach (var segment in loadSegments)
            {
                if (Compare.Double.IsEqual(0, segment.AverageWorkSpeed))
                {
                    // A fourth zero in a row closes a group of three, saving 2 segments, and
                    // starts a new run with itself as the first member.
                    if (3 == pauseCount)
                    {
                        //draw a line from the first to the fourth point so that the three segments - including the triangle in between - are replaced by one segment
                        //
                        //step:           1        2        3        4        1
                        //             t_4-1    t_1-2    t_2-3    t_3-4    t_4-1
                        //
                        //              0    0    0    0    0    0    0    0    >
                        //
                        //------------------+        +       +        +        +--------------
                        //                  |        |       |        |        |
                        //                  |        |       |        |        |
                        //      1+          |        |       |        |        |
                        //                  |\       |\      |\       |\       |
                        //                  | \      | \     | \      | \      |
                        //                  |  \     |  \    |  \     |  \     |
                        // reduced:  #reduced| \ t_4-1| t_1-2 | t_2-3  | t_3-4  | t_4-1
                        //    +1    +1    reduced+  \    |  \    |  \     |  \     |  \     +       +       +
                        //                  | \      |   \   |   \    |   \    |   \
                        //                  |  \     |    \  |    \   |    \   |    \
                        //                  |   \    |     \ |     \  |     \  |     \
                        //                  |    \   |      \|      \ |      \ |      \
                        //      0+          |     \  |       |       |       |       \
                        //-------------------+      \ |       |       |       |        \+------------
                        //                    \      |       |       |       |        |
                        //                     \     |       |       |       |        |
                        //      -1+             \    |       |       |       |        |
                        //                       \   |       |       |       |        |
                        //                        \  |       |       |       |        |
                        //                         \ |       |       |       |        |
                        //                          \|       |       |       |        |
                        //                           +-------+-------+-------+--------+
                        //
                        //      just growing        pause    pause    pause    just falling
                        reducedSegmentCount -= 2;
                        pauseCount = 1;
                    }
                    else
                    {
                        // Counts zero-speed segments in the current run, up to three.
                        pauseCount++;
                    }
                }
                else
                {
                    // A moving segment ends the run: a run of two saves one segment, a run of
                    // three saves two, and a single zero saves nothing.
                    if (2 == pauseCount)
                    {
                        //draw a line from the first point to the third point so that the two segments - including the corner point in between - are each replaced by one segment
                        //
                        //step:           1        2        1
                        //             t_3-1    t_1-2    t_3-1
                        //
                        //              0    0    0    0    0    >
                        //
                        //                  +        +   ++++
                        //                  |        |  |   |
                        //                  |        |  |   |
                        //      1+          |        |  |   |
                        //                  |\       |  |   |
                        //                  | \      |  |   |
                        //                  |  \     |  |   |
                        // reduced:  #reduced|  +     | /     +       +
                        //                   |   \    |
                        //                   |    \   |
                        //                   |     \  |
                        //                   |      \ |
                        //      0+           |       \|
                        //-------------------+        +-----------------
                        //
                        //      just growing        pause    just falling
                        reducedSegmentCount--;
                    }
                    else if (3 == pauseCount)
                    {
                        //draw a line from the first to the fourth point so that the three segments - including the triangle in between - are replaced by one segment
                        //-> see comment above
                        reducedSegmentCount -= 2;
                    }

                    // A moving segment always resets the run so the next zero starts counting from
                    // one.
                    pauseCount = 0;
                }
            }

            // Applies the same accounting to a run of zeros that reaches the end of the list.
            if (2 == pauseCount)
            {
                //pause => draw a line from the last point (which is not 0) to the 0-point before that
                reducedSegmentCount--;
            }
            else if (3 == pauseCount)
            {
                //pause => draw a line from the last point (which is not 0) to the 0-point before that and draw the vertical line from 1 to 0
                reducedSegmentCount -= 2;
            }

            // Example: speeds 5, 0, 0, 0, 0, 0, 7. The fourth zero gives 7 - 2 = 5 and restarts
            // the run, the fifth makes the run two, and the 7 closes it for 5 - 1 = 4 segments.
            return reducedSegmentCount;
        }

        /// <summary>
        /// Builds the merged list. reducedCount is both the capacity and a stop limit; for runs of
        /// zeros it matches GetReducedSegmentCount, because both group greedily from the front into
        /// threes.
        /// </summary>
        public static List<ILoadCycleSegment> ReduceSegmentsInPause(
            IReadOnlyList<ILoadCycleSegment> loadSegments,
            double deltaT,
            int reducedCount)
        {
            List<ILoadCycleSegment> reducedSegments = new List<ILoadCycleSegment>(reducedCount);
            long loadCyclePointsCount = 0;

            // Stops once reducedCount segments exist; any input left after that point is not
            // looked at.
            for (int i = 0; i < loadSegments.Count && loadCyclePointsCount < reducedCount; i++)
            {
                int index1 = i + 1;
                int index2 = i + 2;

                if (Compare.Double.IsEqual(0, loadSegments[i].AverageWorkSpeed))
                {
                    if (index1 < loadSegments.Count &&
                        Compare.Double.IsEqual(0, loadSegments[index1].AverageWorkSpeed))
                    {
                        double value;
                        // A third zero makes a triple. The value is the square root of one third
                        // of the sum of the three Pow2 values, and its sign follows the sum of the
                        // raw workloads.
                        if (index2 < loadSegments.Count &&
                            Compare.Double.IsEqual(0, loadSegments[index2].AverageWorkSpeed))
                        {
                            //same time-period but a triangle inside
                            value = Math.Sqrt(1.0 / 3.0 * (loadSegments[i].EffectiveWorkLoad.Pow2()
                                                           + loadSegments[index1].EffectiveWorkLoad.Pow2()
                                                           + loadSegments[index2].EffectiveWorkLoad.Pow2()));
                            if (Compare.Double.IsLower(
                                    loadSegments[i].EffectiveWorkLoad + loadSegments[index1].EffectiveWorkLoad +
                                    loadSegments[index2].EffectiveWorkLoad, 0))
                            {
                                value = -value;
                            }

                            // Skips the two merged neighbours, and the loop's own i++ then steps
                            // to the next unvisited segment.
                            i += 2;
                        }
                        else
                        {
                            //same time-period => draw a line from the first to the second point
                            value = Math.Sqrt(
                                0.5 * (loadSegments[i].EffectiveWorkLoad.Pow2()
                                       + loadSegments[index1].EffectiveWorkLoad.Pow2()));
                            // Example of the sign rule: workloads 3 and -5 sum to -2, so the
                            // merged value is negated.
                            if (Compare.Double.IsLower(
                                    loadSegments[i].EffectiveWorkLoad + loadSegments[index1].EffectiveWorkLoad, 0))
                            {
                                value = -value;
                            }

                            i++;
                        }

                        // A merged segment has speed and acceleration 0. IsWorkLoadOff is read
                        // after i was advanced, so it comes from the last merged segment.
                        reducedSegments.Add(new LoadCycle4DimensioningSegment(0, value, 0,
                            loadSegments[i].IsWorkLoadOff));
                        loadCyclePointsCount++;
                    }
                    else
                    {
                        //not same time-period
                        reducedSegments.Add(new LoadCycle4DimensioningSegment(loadSegments[i].AverageWorkSpeed,
                            loadSegments[i].EffectiveWorkLoad,
                            loadSegments[i].AverageAcceleration,
                            loadSegments[i].IsWorkLoadOff));
                        loadCyclePointsCount++;
                    }
                }
                else
                {
                    // Moving segments are copied one to one.
                    reducedSegments.Add(new LoadCycle4DimensioningSegment(loadSegments[i].AverageWorkSpeed,
                        loadSegments[i].EffectiveWorkLoad,
                        loadSegments[i].AverageAcceleration,
                        loadSegments[i].IsWorkLoadOff));
                    loadCyclePointsCount++;
                }
            }

            // Accelerations are recomputed over the shortened list with deltaT, replacing the
            // values copied or zeroed above.
            reducedSegments = LoadCycle4DimensioningSegmentCalculator.RecalcAccelerations(reducedSegments, deltaT)
                .ToList();
            return reducedSegments;
        }

        public static ILoadCycleAtStage ReducePauseForLoadCycle(ILoadCycleAtStage loadCycle)
        {
            // A null cycle passes through as null.
            if (loadCycle == null)
            {
                return null;
            }

            ILoadCycleAtStage reducedLoadCycleAtStage = loadCycle;

            // A count equal to the current number of segments means no zero run merges, and the
            // same instance is returned.
            int reducedSegmentCount =
                GetReducedSegmentCount(loadCycle.LoadSegments);

            if (reducedSegmentCount != loadCycle.LoadSegments.Count())
            {
                // Only when the count drops is a new cycle built. Effective torque and average
                // speed are recalculated from the merged segments, while the max-value points, min
                // speed, static load and the remaining values are kept as they are.
                var reducedSegments =
                    ReduceSegmentsInPause(loadCycle.LoadSegments, loadCycle.DeltaT, reducedSegmentCount);
                var valuesCalculatedFromLoadSegments =
                    LoadCycle4DimensioningSegmentCalculator.CalculateValuesFromSegments(reducedSegments,
                        loadCycle.DeltaT);

                reducedLoadCycleAtStage = new RotaryLoadCycleAtStage(
                    reducedSegments,
                    loadCycle.LoadCycle4MaxValues,
                    valuesCalculatedFromLoadSegments.EffectiveTorque,
                    valuesCalculatedFromLoadSegments.AverageSpeed,
                    loadCycle.MinConstantWorkSpeed,
                    loadCycle.MaxStaticWorkLoad,
                    loadCycle.DeltaT,
                    loadCycle.Distance,
                    loadCycle.IsFrictionAtStandStill,
                    loadCycle.MechanicalModelData);
            }

            return reducedLoadCycleAtStage;
        }
    }
}
