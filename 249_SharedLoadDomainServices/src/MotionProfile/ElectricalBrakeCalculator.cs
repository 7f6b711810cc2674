/*
 * Computes the electrical braking ramp for a drive in up to three stages, each used only if the
 * data for it is complete. Missing ramp or velocity data gives a result copied from the entered
 * ramp values. Otherwise each selected movement becomes one ramp-down load segment whose
 * deceleration, duration and distance are derived from a linear ramp to standstill. If the
 * mechanical system is incomplete, only the fastest segment's kinematic values are reported. If it
 * is complete, the load cycle goes through the mechanical calculation, every segment gets torque,
 * power and energy figures, and the segment with the highest power is returned.
 */
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.Load.DomainServices.MechanicalSystems.Calculators;
using Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;
using System.Linq;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using static Shared.Load.DomainModel.MechanicalSystems.Constants.CommonParameterConstants;

namespace Shared.Load.DomainServices.MotionProfile
{
    /// <summary>
    /// Calculate the Braking ramp.
    /// This is mainly used by SINAMICS/SIMOTICS.
    /// </summary>
    public static class ElectricalBrakeCalculator
    {

        /// <summary>
        /// Calculate breaking ramps based on the braking ramp requirements.
        ///                 
        /// Validities:
        /// A) !isAdditionalMotorDataAvailable => do not calculate wihout motorWeight
        /// C) !IsMotionProfileValidForCalculation => calculate only with "ramp" data
        /// D) calculate all with motion profile data and ramp
        /// P.S: additionalMotorData are 'motorWeight' and 'attractionForce' 
        /// </summary>
        public static ElectricalBrakeCalculationResults CalculateBrakingRamp(
            ElectricalBrakeCalculationInput input, double? motorWeight = null, double? attractionForce = null)
        {
            // Without ramp data, a nonzero entered deceleration quantity and a usable velocity
            // source nothing can be derived, so the result only echoes the entered values and
            // MovementIndex stays -1.
            if (!CheckIfKinematicValuesCanBeCalculated(input))
            {
                return CreateNullResult(input);
            }

            // The gate above has already ensured that a valid profile with movements exists
            // whenever the selection is not SpecificValue, which this selection relies on.
            var movementsToCheck = SelectMovementsToCheck(input.BrakingRampData, input.MotionProfile);

            // The model type only matters for converting a rotary distance between degrees and
            // radians, so a missing definition falls back to Undefined.
            var modelType = input.MechanicalSystemDefinition?.ModelType ?? ModelType.Undefined;
            var loadCycleData = ConvertMovementsToLoadCycle(movementsToCheck, input.BrakingRampData, input.MechanicalParameters, modelType);

            // Kinematic segments exist at this point, but without valid mechanical parameters and
            // transmission no torques can be computed.
            if (!CheckIfKineticValuesCanBeCalculated(input, loadCycleData))
            {
                return CreateKinematicOnlyResults(input, loadCycleData);
            }

            // The resulting load cycle holds Load and LoadAtPayload segment lists that are later
            // read by the same index.
            var breakLoadCycleData = LoadCycleDataCalculator.CalculateMechanicalSystem(
                input.MechanicalParameters, loadCycleData, input.Transmission, input.MechanicalSystemDefinition,
                input.LoadDistribution, motorWeight, attractionForce);

            var resultList = CalculateResultList(input, breakLoadCycleData);

            // Several movements give several results, and only the one with the highest power,
            // energy and braking effect is reported.
            return FindCriticalResult(resultList);
        }

        /// <summary>
        /// Reports the segment with the largest absolute start speed, and the first such segment
        /// wins a tie; for start speeds 3, -5 and 5, maxSpeed is 5 and the segment with -5 is
        /// taken.
        /// </summary>
        private static ElectricalBrakeCalculationResults CreateKinematicOnlyResults(
            ElectricalBrakeCalculationInput input, LoadCycleData loadCycleToCheck)
        {
            // Starts from the echoed input so that the additional values keep their entered or NaN
            // state; only the kinematic fields below are overwritten.
            var result = CreateNullResult(input);      
            double maxSpeed = loadCycleToCheck.Load.LoadSegments.Max(x => Math.Abs(x.StartSpeed));
            var segment = loadCycleToCheck.Load.LoadSegments.FirstOrDefault(x => Math.Abs(x.StartSpeed) == maxSpeed);
            result.MovementIndex = segment.MovementIndex;
            result.IsBackward = segment.IsBackWard;
            result.ResultingAngle = CalculateResultingAngle(input, result.MovementIndex);
            result.MaxVelocity = Math.Abs(segment.StartSpeed);
            // The segment stores the deceleration negated and signed by direction, so Abs gives
            // back the positive value that was entered or derived.
            result.MaximumDeceleration = Math.Abs(segment.StartAcceleration);
            result.DurationOfDeceleration = segment.Duration;
            // EndLocation holds the signed distance, so Abs gives its magnitude in either
            // direction.
            result.DistanceOfDeceleration = Math.Abs(segment.EndLocation);
            if (input.MechanicalSystemDefinition?.ModelType == ModelType.RotaryModel)
            {
                // For rotary models the segment distance is in radians, so it is reported back in
                // angle units, the reverse of the conversion applied to an entered distance.
                result.DistanceOfDeceleration = result.DistanceOfDeceleration.RadianToAngle();
            }
            return result;
        }

        /// <summary>
        /// MovementIndex -1 marks that no segment was calculated; entered values are copied, values
        /// not entered become NaN, and computed outputs are zero.
        /// </summary>
        private static ElectricalBrakeCalculationResults CreateNullResult(ElectricalBrakeCalculationInput input)
        {
            var result = new ElectricalBrakeCalculationResults
            {
                MovementIndex = -1
            };

            // The kinematic gate sends null ramp data here too, so only the bare result with index
            // -1 can be returned.
            if(input.BrakingRampData == null)
            {
                return result;
            }

            result.IsBackward = input.BrakingRampData.IsBackward.Value;
            double maxVelocity = input.BrakingRampData.MaxVelocity.Value;

            // For movement-based selections, the index, velocity and direction come from the
            // motion profile and not from the ramp data.
            if (input.BrakingRampData.SelectedMovement.Type != BrakeMovementType.SpecificValue && input.MotionProfile != null)
            {
                var movements = input.MotionProfile.Movements;

                MotionProfileMovement movementToCheck;
                if(input.BrakingRampData.SelectedMovement.Type == BrakeMovementType.Movement)
                {
                    // A chosen movement is found by key. For a critical selection no worst
                    // movement has been determined yet, so the first movement stands in.
                    movementToCheck = movements.FirstOrDefault(x => x.Key.Equals(input.BrakingRampData.SelectedMovement.MovementKey));
                }
                else
                {
                    movementToCheck = movements.FirstOrDefault();
                }

                // A movement that is not found gives index 0 and velocity 0, and a NaN velocity is
                // also reported as 0.
                result.MovementIndex = movementToCheck?.Index ?? 0;
                maxVelocity = movementToCheck?.MaxVelocity.Value ?? 0;
                maxVelocity = double.IsNaN(maxVelocity) ? 0 : maxVelocity;
                // The direction is looked up again by the resolved index; if no movement has that
                // index, forward (false) is assumed.
                result.IsBackward = movements?.FirstOrDefault(x => x.Index == result.MovementIndex)?.IsBackWard?.Value ?? false;
            }

            result.ResultingAngle = CalculateResultingAngle(input, result.MovementIndex);

            // Only quantities the user entered (IsEditable) are echoed; the derived ones were
            // never calculated on this path, so they are NaN.
            result.MaximumDeceleration = input.BrakingRampData.MaximumDeceleration.IsEditable ?
                input.BrakingRampData.MaximumDeceleration.Value : double.NaN;

            result.DurationOfDeceleration = input.BrakingRampData.DurationOfDeceleration.IsEditable ?
                input.BrakingRampData.DurationOfDeceleration.Value : double.NaN;

            result.DistanceOfDeceleration = input.BrakingRampData.DistanceOfDeceleration.IsEditable ?
                input.BrakingRampData.DistanceOfDeceleration.Value : double.NaN;

            // The editable flag of the additional angle alone decides whether all five additional
            // quantities are echoed or set to NaN.
            bool isAdditionalValueAvailable = input.BrakingRampData.AdditionalAngleOfInclination.IsEditable;

            result.AdditionalAngleOfInclination = isAdditionalValueAvailable ?
                input.BrakingRampData.AdditionalAngleOfInclination.Value : double.NaN;

            result.AdditionalMass = isAdditionalValueAvailable ?
                input.BrakingRampData.AdditionalMass.Value : double.NaN;

            result.AdditionalForce = isAdditionalValueAvailable ?
                input.BrakingRampData.AdditionalForce.Value : double.NaN;

            result.AdditionalTorque = isAdditionalValueAvailable ?
                input.BrakingRampData.AdditionalTorque.Value : double.NaN;

            result.AdditionalMomentOfInertia = isAdditionalValueAvailable ?
                input.BrakingRampData.AdditionalMomentOfInertia.Value : double.NaN;

            result.IsAntiSlipAccelerationLimitExceeded = false;

            result.MaxVelocity = maxVelocity;
            result.MaximumSpeed = 0;
            result.BrakingEffect = 0;
            result.Power = 0;
            result.Energy = 0;

            return result;
        }
        
        #region Calculation Check based on available data

        /// <summary>
        /// Both parts must hold: one of distance, duration or deceleration entered as a nonzero,
        /// non-NaN value, and a positive velocity source; for example, an entered duration of 0.5
        /// with velocity 0 fails.
        /// </summary>
        internal static bool CheckIfKinematicValuesCanBeCalculated(ElectricalBrakeCalculationInput input)
        {
            if (input == null || input.BrakingRampData == null)
            {
                return false;
            }

            var maximumDeceleration = input.BrakingRampData.MaximumDeceleration;
            var durationOfDeceleration = input.BrakingRampData.DurationOfDeceleration;
            var distance = input.BrakingRampData.DistanceOfDeceleration;
            var maxVelocity = input.BrakingRampData.MaxVelocity;

            if(maximumDeceleration == null || durationOfDeceleration == null || distance == null ||
                maxVelocity == null)
            {
                return false;
            }

            // && binds tighter than ||, so each line is one complete test for one quantity.
            bool isDecelerationProvided =
                    distance.Value != 0 && !double.IsNaN(distance.Value) && distance.IsEditable ||
                    durationOfDeceleration.Value != 0 && !double.IsNaN(durationOfDeceleration.Value) && durationOfDeceleration.IsEditable ||
                    maximumDeceleration.Value != 0 && !double.IsNaN(maximumDeceleration.Value) && maximumDeceleration.IsEditable;

            bool isAnyMovementProvided;

            if (input.BrakingRampData.SelectedMovement.Type == BrakeMovementType.SpecificValue)
            {
                // A NaN or negative entered velocity fails, because the comparison with 0 is false
                // for both.
                isAnyMovementProvided = maxVelocity.Value > 0;
            }
            else if(input.MotionProfile != null && input.MotionProfile.Movements != null &&
                input.MotionProfile.IsValid && input.MotionProfile.Movements.Count > 0)
            {
                if (input.BrakingRampData.SelectedMovement.Type == BrakeMovementType.CriticalMovement)
                {
                    // For a critical selection it is enough that any movement in a valid profile
                    // has a positive maximum velocity.
                    isAnyMovementProvided = input.MotionProfile.Movements.Any(x => x.MaxVelocity.Value > 0);
                }
                else
                {
                    // The selected key must match a movement whose velocity is nonzero and not
                    // NaN; Abs lets a negative velocity count as well.
                    var velo = input.MotionProfile.Movements.FirstOrDefault(x =>
                    x.Key.Equals(input.BrakingRampData.SelectedMovement.MovementKey))?.MaxVelocity?.Value;
                    isAnyMovementProvided = Math.Abs(velo ?? 0) > 0 && !double.IsNaN(Math.Abs(velo ?? 0));
                }
            }
            else
            {
                isAnyMovementProvided = false;
            }

            return isAnyMovementProvided && isDecelerationProvided;
        }

        private static bool CheckIfKineticValuesCanBeCalculated(
            ElectricalBrakeCalculationInput input, LoadCycleData loadCycleData)
        {
            // This can happen for a critical selection when the movement filter removes every
            // movement.
            if(loadCycleData.Load.LoadSegments.Count == 0)
            {
                return false;
            }

            if(input.MechanicalParameters == null || input.MechanicalSystemDefinition == null)
            {
                return false;
            }

            // A null calculator means the factory does not support this parameter and definition
            // combination.
            var mechanicalCalculator = MechanicalCalculatorFactory.CreateMechanicalCalculator(
                input.MechanicalParameters, input.MechanicalSystemDefinition);

            if(mechanicalCalculator == null)
            {
                return false;
            }

            // Every mechanical parameter needs a value and must be valid. Transmission and its
            // element list must exist; the list may be empty, but every entry of every element
            // must be valid.
            bool isMechanicalSystemAvailable = input.MechanicalParameters != null &&
                input.MechanicalParameters.Any() &&
                input.MechanicalParameters.All(parameter =>
                    parameter.Value.HasValue && parameter.IsValid) &&
                    (input.Transmission?.Elements != null &&
                    (!input.Transmission.Elements.Any() ||
                    input.Transmission.Elements.All(parameters =>
                    parameters.ParameterEntries.All(parameter => parameter.IsValid))));

            return isMechanicalSystemAvailable;
        }

        private static List<MotionProfileMovement> SelectMovementsToCheck(ElectricalBrakingRampData inputRampData,
            DomainModel.MotionProfile.MotionProfile inputMotionProfile)
        {
            var movementToCheck = new List<MotionProfileMovement>();

            switch (inputRampData.SelectedMovement.Type)
            {
                // Exactly one movement, matched by key.
                case BrakeMovementType.Movement:
                    var targetMovement = inputMotionProfile.Movements.FirstOrDefault(x =>
                        x.Key == inputRampData.SelectedMovement.MovementKey);

                    movementToCheck.Add(targetMovement);
                    break;
                        // All valid movements with a nonzero velocity are evaluated, and
                        // FindCriticalResult chooses among them later. double.Equals treats NaN as
                        // equal to NaN, so NaN velocities are filtered out here too.
                        case BrakeMovementType.CriticalMovement:
                    movementToCheck.AddRange(inputMotionProfile.Movements.Where(x => 
                                                x.IsValid
                                                && !x.MaxVelocity.Value.Equals(0)
                                                && !x.MaxVelocity.Value.Equals(double.NaN)));
                    break;
                case BrakeMovementType.SpecificValue:
                    // The entered values are wrapped in a pseudo-movement so that a specific value
                    // goes through the same conversion as a profile movement.
                    var specificMovement = CreateSpecificMovement(inputRampData);
                    movementToCheck.Add(specificMovement);
                    break;
            }

            return movementToCheck;
        }

        /// <summary>
        /// Index -1 marks a movement that does not exist in the profile, and the additional values
        /// are passed on as their entered objects.
        /// </summary>
        private static MotionProfileMovement CreateSpecificMovement(ElectricalBrakingRampData data)
        {
            return new MotionProfileMovement
            {
                Index = -1,
                IsBackWard = data.IsBackward,
                MaxVelocity = new PinableDouble(data.MaxVelocity.Value, true, true),  
                AdditionalAngle = data.AdditionalAngleOfInclination,
                AdditionalMass = data.AdditionalMass,
                AdditionalForce = data.AdditionalForce,
                AdditionalTorque = data.AdditionalTorque,
                AdditionalInertia = data.AdditionalMomentOfInertia
            };
        }

        /// <summary>
        /// Convert movements to LoadCycle
        /// </summary>
        private static LoadCycleData ConvertMovementsToLoadCycle(List<MotionProfileMovement> movementsToCheck, 
            ElectricalBrakingRampData inputRampData,
            IList<ParameterValue> mechanicalParameters, ModelType modelType)
        {
            // Segments are added in movement order, and each keeps its movement's index in
            // MovementIndex so a result can be traced back to it.
            var loadCycle = new LoadCycleData();
            foreach (var movement in movementsToCheck)
            {
                var loadSegment = new Common.DomainModel.Commons.Load.LoadSegment();
                loadSegment.IsBackWard = movement.IsBackWard.Value;
                loadSegment.PauseType = Common.DomainModel.Commons.Enums.PauseType.None;
                loadSegment.AccelRun = 2; //Acceleration or Deceleration run
                loadSegment.MovementIndex = movement.Index;
                loadSegment.TypeOfMovement = Common.DomainModel.Commons.Enums.MovementType.RampDown;
                // NaN additional values count as zero, so they do not spread into the segment
                // arithmetic.
                loadSegment.AddAngle = double.IsNaN(movement.AdditionalAngle.Value) ? 0 : movement.AdditionalAngle.Value;
                loadSegment.AddMass = double.IsNaN(movement.AdditionalMass.Value) ? 0 : movement.AdditionalMass.Value;

                loadSegment.PolarDistance = 0;
                loadSegment.PolarAngle = 0;
                // Additional force and torque are always zero in the segment, whatever the
                // movement holds, so the results report zero for them.
                loadSegment.AddForce = 0;
                loadSegment.AddTorque = 0;
                loadSegment.AddInertia = double.IsNaN(movement.AdditionalInertia.Value) ? 0 : movement.AdditionalInertia.Value; ;

                // Cloning lets each movement put its own velocity into MaxVelocity without
                // changing the caller's ramp data or the next movement's calculation.
                var electricalBrakingRampData = inputRampData.Clone();
                electricalBrakingRampData.MaxVelocity.Value = movement.MaxVelocity.Value;
                var kinematicValues = CalculateKinematicValues(electricalBrakingRampData, modelType);

                // The sign factor makes every segment decelerate toward zero: forward with
                // velocity 2 and deceleration 4 gives StartSpeed 2 and acceleration -4, and
                // backward gives StartSpeed -2 and acceleration +4.
                int isBackward = movement.IsBackWard.Value ? -1 : 1;
                loadSegment.StartAcceleration = loadSegment.EndAcceleration = -1 * isBackward * kinematicValues.MaximumDeceleration.Value;
                loadSegment.StartSpeed = isBackward * kinematicValues.MaxVelocity.Value;
                loadSegment.EndSpeed = 0;

                // Both angles are looked up by parameter name and default to 0 when the parameter
                // is absent.
                double rotationalangle 
                    = mechanicalParameters?.FirstOrDefault(x => x.Name == nameof(StartingAngularPosition))?.Value ?? 0;
                double centerOfMassPolarAngle 
                    = mechanicalParameters?.FirstOrDefault(x => x.Name == nameof(CenterOfMassPolarAngle))?.Value ?? 0;
                // The start position is -sign·90° minus both angles, in radians; with both angles
                // at 0, forward gives -π/2 and backward gives +π/2.
                loadSegment.StartLocation =
                    -(isBackward) * ExtensionMethods.AngleToRadian(90) 
                    - ExtensionMethods.AngleToRadian(rotationalangle) 
                    - ExtensionMethods.AngleToRadian(centerOfMassPolarAngle);
                loadSegment.EndLocation = isBackward * kinematicValues.DistanceOfDeceleration.Value;
                loadSegment.Duration = kinematicValues.DurationOfDeceleration.Value;

                loadCycle.Load.LoadSegments.Add(loadSegment);
            }

            return loadCycle;
        }

        /// <summary>
        /// Derives the two missing quantities from the one entered, assuming a linear ramp to zero:
        /// t = v/a and s = v·t/2. With v = 10 and a = 5 this gives t = 2 and s = 10; with v = 10
        /// and an entered s = 10 it gives t = 2 and a = 5.
        /// </summary>
        internal static ElectricalBrakingRampData CalculateKinematicValues(
            ElectricalBrakingRampData input, ModelType modelType)
        {
            // The caller's object is never changed, because all writes go to the clone.
            var result = input.Clone();

            var maxVelocity = result.MaxVelocity.Value;

            bool x_decelerationEditable = result.MaximumDeceleration.IsEditable;
            bool x_durationEditable = result.DurationOfDeceleration.IsEditable;
            bool x_distanceEditable = result.DistanceOfDeceleration.IsEditable;

            // If two or more quantities are marked editable, they are taken as given and nothing
            // is derived.
            if ((x_decelerationEditable && x_distanceEditable) ||
                (x_distanceEditable && x_durationEditable) ||
                (x_durationEditable && x_decelerationEditable))
            {
                return result;
            }

            if (x_decelerationEditable)
            {
                // An invalid entered value makes both derived quantities NaN rather than leaving
                // stale numbers.
                if (result.MaximumDeceleration.IsValid)
                {
                    result.DurationOfDeceleration.Value = maxVelocity / result.MaximumDeceleration.Value;
                    result.DistanceOfDeceleration.Value = maxVelocity * result.DurationOfDeceleration.Value / 2;
                }
                else
                {
                    result.DurationOfDeceleration.Value = double.NaN;
                    result.DistanceOfDeceleration.Value = double.NaN;
                }
            }

            if (x_durationEditable)
            {
                if (result.DurationOfDeceleration.IsValid)
                {
                    result.MaximumDeceleration.Value = maxVelocity / result.DurationOfDeceleration.Value;
                    result.DistanceOfDeceleration.Value = maxVelocity * result.DurationOfDeceleration.Value / 2;
                }
                else
                {
                    result.MaximumDeceleration.Value = double.NaN;
                    result.DistanceOfDeceleration.Value = double.NaN;
                }
            }

            if (x_distanceEditable)
            {
                if (result.DistanceOfDeceleration.IsValid)
                {
                    // For rotary models an entered distance is in degrees and is converted to
                    // radians first, so the derived duration and deceleration use radians; the
                    // stored distance is left in radians as well.
                    result.DistanceOfDeceleration.Value = (modelType == ModelType.RotaryModel) ? result.DistanceOfDeceleration.Value.AngleToRadian() : result.DistanceOfDeceleration.Value; 
                    result.DurationOfDeceleration.Value = 2 * result.DistanceOfDeceleration.Value / maxVelocity;
                    result.MaximumDeceleration.Value = maxVelocity / result.DurationOfDeceleration.Value;
                }
                else
                {
                    result.DurationOfDeceleration.Value = double.NaN;
                    result.MaximumDeceleration.Value = double.NaN;
                }
            }

            return result;
        }

        #endregion

        #region Result Calculation

        /// <summary>
        /// Builds one result per segment, in the same order as the segments.
        /// </summary>
        private static List<ElectricalBrakeCalculationResults> CalculateResultList(
            ElectricalBrakeCalculationInput input, LoadCycleData breakLoadCycleData)
        {
            var resultList = new List<ElectricalBrakeCalculationResults>();
            for (int index = 0; index < breakLoadCycleData.Load.LoadSegments.Count; index++)
            {
                var singleResult = CalculateBrakingDetails(breakLoadCycleData, index, input);
                resultList.Add(singleResult);
            }
            return resultList;
        }

        // caclulation of:
        // Maximum deceleration
        // Duration of deceleration
        // Distance of deceleration
        // Resulting angle
        // Maximum deceleration speed
        // Maximum deceleration speed divided by time
        // Braking effect
        // Power
        // Energy
        private static ElectricalBrakeCalculationResults CalculateBrakingDetails(LoadCycleData loadCycleData,
            int index, ElectricalBrakeCalculationInput input)
        {
            // Kinematic values are read from the LoadAtPayload segment and torque effects from the
            // Load segment at the same index.
            var segment = loadCycleData.Load.LoadSegments[index];
            var loadAtPayloadSegment = loadCycleData.LoadAtPayload.LoadSegments[index];

            var result = new ElectricalBrakeCalculationResults();
            result.MovementIndex = loadCycleData.LoadAtPayload.LoadSegments[index].MovementIndex;
            result.IsBackward = loadAtPayloadSegment.IsBackWard;
            result.ResultingAngle = CalculateResultingAngle(input, result.MovementIndex);

            // Abs reports magnitudes, because segment values carry the direction sign.
            result.MaximumDeceleration = Math.Abs(loadAtPayloadSegment.StartAcceleration);
            result.DurationOfDeceleration = Math.Abs(loadAtPayloadSegment.Duration);
            result.DistanceOfDeceleration = Math.Abs(loadAtPayloadSegment.EndLocation);

            if (input.MechanicalSystemDefinition.ModelType == ModelType.RotaryModel)
            {
                // Rotary results are converted to the units shown for rotary systems, as in the
                // kinematic-only path.
                result.MaximumDeceleration = result.MaximumDeceleration.RotationToRadian();
                result.DistanceOfDeceleration = result.DistanceOfDeceleration.RadianToAngle();
            }

            //pass as is
            result.AdditionalAngleOfInclination = segment.AddAngle;
            result.AdditionalMass = segment.AddMass;
            result.AdditionalForce = segment.AddForce;
            result.AdditionalTorque = segment.AddTorque;
            result.AdditionalMomentOfInertia = segment.AddInertia;

            // This returns null when the definition, selector data or parameters are missing, and
            // the anti-slip check then gets a null limit.
            var mechanicalCalculator = CreateMechanicalCalculator(
                input.MechanicalSystemDefinition,
                input.MechanicalSelectorData,
                input.MechanicalParameters,
                input.LoadDistribution);

            // The anti-slip limit is checked only for linear driven models, and other models keep
            // the default flag.
            if (input.MechanicalSystemDefinition.ModelType == ModelType.LinearDrivenModel)
            {
                result.IsAntiSlipAccelerationLimitExceeded = AntiSlipValidations.IsTheLimitExceededByBrakingRamp(result?.MaximumDeceleration ?? 0,mechanicalCalculator?.GetAntiSlipAccelerationLimit());
            }

            // EndSpeed is always 0 for these ramps, so this is the start speed magnitude.
            // Multiplying by 60 gives rpm, which means the speed is in revolutions per second.
            double angularVelocity = Math.Max(Math.Abs(segment.StartSpeed), Math.Abs(segment.EndSpeed));
            result.MaximumSpeed = angularVelocity * 60; //convert to rpm

            if (input.MechanicalSystemDefinition.ModelType != ModelType.LinearModel)
            {
                // Power and energy need rad/s, so every model except the linear one converts the
                // speed.
                angularVelocity = angularVelocity.Rps2Angular();
            }

            // Gives rpm lost per second of deceleration, for example 600 rpm over 2 s is 300.
            result.MaximumDecelerationSpeed = result.MaximumSpeed / result.DurationOfDeceleration;
            result.MaxVelocity = Math.Abs(loadCycleData.LoadAtPayload.LoadSegments[index].StartSpeed);

            if (input.MechanicalSystemDefinition.ModelType == ModelType.RotaryModel)
            {
                result.MaxVelocity = result.MaxVelocity.Rps2Angular();
            }

            // Braking effect, power and energy are computed only when the segment regenerates at
            // its start or end; otherwise all three are zero.
            if (segment.IsStartRegenerative || segment.IsEndRegenerative)
            {
#pragma warning disable 612, 618
                result.BrakingEffect = Math.Abs(segment.StartEffect);
                result.Power = CalculatePeakPower(result.BrakingEffect, angularVelocity);

                // Energy = MomentOfInertia * Speed  * Acceleration
                int accelarationIsPositive = (segment.EndSpeed < 0 || segment.StartSpeed < 0) ? -1 : 1;
                result.Energy = CalculateEnergy(result.BrakingEffect, segment.MaxInertia,
                    accelarationIsPositive * segment.StartEffectStatic, angularVelocity);
#pragma warning restore 612, 618
            }
            else
            {
                result.BrakingEffect = 0;
                result.Power = 0;
                result.Energy = 0;
            }

            return result;
        }

        /// <summary>
        /// For profile selections the angle is taken from the movement with this index, or 0 if
        /// there is none. For a specific value it is computed from the mechanical inclination, the
        /// additional angle (NaN counts as 0) and the direction.
        /// </summary>
        private static double CalculateResultingAngle(ElectricalBrakeCalculationInput input, int movementIndex)
        {
            double result = 0;
            if (input.BrakingRampData.SelectedMovement.Type != BrakeMovementType.SpecificValue && input.MotionProfile != null)
            {
                result = input.MotionProfile.Movements?.FirstOrDefault(x => x.Index.Equals(movementIndex))?.ResultingAngle ?? 0;
            }
            else
            {
                var mechanicalAngleOfInclination = ResultingAngleCalculator
                    .GetAngleOfInclinationOfMechanicalSystem(input.MechanicalSystemDefinition, input.MechanicalParameters);
                var additionalAngleOfInclination = double.IsNaN(input.BrakingRampData.AdditionalAngleOfInclination.Value) ?
                    0 : input.BrakingRampData.AdditionalAngleOfInclination.Value;
                bool isBackward = input.BrakingRampData.IsBackward.Value;
                result = ResultingAngleCalculator
                    .CalculateResultingAngle(mechanicalAngleOfInclination, additionalAngleOfInclination, isBackward);
            }

            return result;
        }

        /// <summary>
        /// 	Energy = MomentOfInertia * Speed  * Acceleration			
        ///     Acceleration  = TorqueAvailable / TorqueMax
        ///     TorqueAvailable = Braking Effect (T)
        /// </summary>
        /// <param name="torqueRequiredForBraking">StartLoadLossesStatic + segment.StartLoadMOIEffect.Reduce;</param>
        /// <param name="totalMomentOfInertiaOfSegment">segment.MaxInertia</param>
        /// <param name="totalStaticTorqueOfSegment">Sum of Segment start Losses</param>
        /// <param name="angularVelocity">angular velocity in rad/s</param>
        /// <returns>Energy in J</returns>
        public static double CalculateEnergy(double torqueRequiredForBraking, double totalMomentOfInertiaOfSegment,
            double totalStaticTorqueOfSegment, double angularVelocity)
        {
            // 2·J·(ω/2)² equals J·ω²/2, the kinetic energy; for example J = 0.5 and ω = 4 give 4
            // J.
            double energyJ = 2 * totalMomentOfInertiaOfSegment * Math.Pow(angularVelocity / 2, 2);
            double acceleration = 1;
            double initialTargetTorqueInclMomentOfInertia = torqueRequiredForBraking + totalStaticTorqueOfSegment;
            // The energy is scaled by the braking torque's share of braking plus static torque:
            // torque 3 with static 1 gives 0.75, so 4 J becomes 3 J. A zero sum keeps the factor
            // at 1.
            if (Math.Abs(initialTargetTorqueInclMomentOfInertia) > 0)
            {
                acceleration = torqueRequiredForBraking / initialTargetTorqueInclMomentOfInertia;
            }

            double energy = energyJ * acceleration;
            // A negative result, for example when static torque opposes braking, is reported as 0.
            if (energy < 0)
            {
                return 0;
            }

            return energy;
        }

        /// <summary>
        /// Brake<BrakingEffectAvailable> ==> Target torque <BrakingEffectOfGearAndLoad>
        /// BrakingEffectOfGearAndLoad = RequiredTorqueOfGearAndLoad + RequiredaccelBrakeTorqueOfGearAndLoad
        /// RequiredaccelBrakeTorqueOfGearAndLoad = MOI of gear and Load *  AngAcceleration
        /// PeakPower = BrakingEffectAvailable * AngularVelocity
        /// </summary>
        /// <param name="torqueRequiredForBraking">at gear level</param>
        /// <param name="angularVelocity">rad/s</param>
        public static double CalculatePeakPower(double torqueRequiredForBraking, double angularVelocity)
        {
            // P = T·ω, for example 10 Nm at 5 rad/s gives 50 W; a negative product is reported as
            // 0.
            double result = torqueRequiredForBraking * angularVelocity;
            if (result < 0)
            {
                return 0;
            }

            return result;
        }

        public static IMechanicalCalculator CreateMechanicalCalculator(MechanicalSystemDefinition
            mechanicalSystemDefinition, Dictionary<string, string> selectorData,
            List<ParameterValue> parameters, LoadDistribution loadDistribution)
        {
            // Selector data is only checked for null here and is not used to build the calculator.
            if (mechanicalSystemDefinition == null || selectorData == null || parameters == null)
            {
                return null;
            }

            return MechanicalCalculatorFactory.CreateMechanicalCalculator(parameters, mechanicalSystemDefinition, loadDistribution);
        }

        private static ElectricalBrakeCalculationResults FindCriticalResult(
            List<ElectricalBrakeCalculationResults> resultList)
        {
            // An empty list gives null, and a single result is returned as it is.
            var electricalBrakeCalculationResult = resultList.FirstOrDefault();
            if (resultList.Count <= 1)
            {
                return electricalBrakeCalculationResult;
            }


            //Prepare Power, Energy and Breaking effect to find the maximum value
            var maximumPower = double.IsNaN(electricalBrakeCalculationResult.Power) ? double.MinValue : electricalBrakeCalculationResult.Power;
            var maximumEnergy = electricalBrakeCalculationResult.Energy;
            var maximumBreakingEffect = electricalBrakeCalculationResult.BrakingEffect;


            // The first element is compared with itself without effect. Ties use the tolerance
            // comparison of Compare.Double, and a later equal result never replaces an earlier
            // one; powers 100 and 100 with energies 5 and 8 select the second.
            foreach (var current in resultList)
            {
                if(current.Power > maximumPower)
                {
                    maximumPower = current.Power;
                    electricalBrakeCalculationResult = current;
                    maximumEnergy = current.Energy;
                    maximumBreakingEffect = current.BrakingEffect;
                }
                else if (Compare.Double.IsEqual(current.Power, maximumPower))
                {
                    if (current.Energy > maximumEnergy)
                    {
                        maximumEnergy = current.Energy;
                        maximumBreakingEffect = current.BrakingEffect;
                        electricalBrakeCalculationResult = current;
                    }
                    else if (Compare.Double.IsEqual(current.Energy, maximumEnergy))
                    {
                        if (current.BrakingEffect > maximumBreakingEffect)
                        {
                            maximumBreakingEffect = current.BrakingEffect;
                            electricalBrakeCalculationResult = current;
                        }
                    }
                }
            }
            return electricalBrakeCalculationResult;
        }

        /// <summary>
        /// Get Peak power with motorInertia
        /// 
        /// Peak power with motor inertia
        /// -  Peak power (without MoI of motor), 
        /// +  Deceleration * angular velocity * (motor inertia + dcLinkMoI) 
        ///     ==> GMC Decvelomod * GMC Omega * ( MotJ + MotJ_DcLink)
        /// or
        ///  -  Peak power (without MoI of motor),   (Implicitly, Deceleration * angular velocity * 0 )
        /// </summary>
        /// <param name="deceleration">Deceleration speed in rad/s^2</param>
        /// <param name="angularVelocity">Angular velocity in rad/s</param>
        /// <param name="sumOfMotorInertia">Sum of inertias of position control, DC Link and motor</param>
        /// <param name="peakPowerWithoutMotorMomentOfInertia">Peak power without MOI of motor in W (J/s)</param>
        /// <returns>Peak power in with motor inertia in W (J/s)</returns>
        public static double GetElectricalBrakePeakPowerWithMotorInertia(double deceleration, double angularVelocity,
           double sumOfMotorInertia, double peakPowerWithoutMotorMomentOfInertia)
        {
            // The motor inertia term adds deceleration·J·ω, for example 2 rad/s² · 0.01 kg·m² · 10
            // rad/s = 0.2 W on top of the power without motor inertia.
            double peakPowerWithMotorInertia = deceleration * sumOfMotorInertia
                * angularVelocity;
            return peakPowerWithoutMotorMomentOfInertia + peakPowerWithMotorInertia;
        }

        #endregion
    }
}
