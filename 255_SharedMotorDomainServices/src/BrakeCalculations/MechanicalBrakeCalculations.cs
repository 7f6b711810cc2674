/*
 * Checks a catalog mechanical brake against a motor and its load points. First it fills a base
 * result with static values from the catalog: torque and speed limits, the motor safety factor,
 * the brake delay and the holding-torque limit. It then picks the load point with the largest
 * regenerative gravity load for the holding check. If the emergency check is requested, each load
 * point gets its own clone of that base result and an emergency stop is simulated in two
 * constant-acceleration phases: the brake delay, then active braking. FindCriticalResult then
 * picks one result by fixed priority rules. Rotor-side values are in radians and rad/s, and
 * CalculateValueAtPayload converts them to payload units at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Siemens.Sizer.Significance.Compare;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.BrakeCalculations
{
    public static class MechanicalBrakeCalculations
    {
        /// <summary>
        /// Calculates the relevant mechanical brake calculation results for the given mechanical model data, mechanical brake catalog data and load points.
        /// </summary>
        /// <param name="mechanicalModelData"></param>
        /// <param name="catalogData"></param>
        /// <param name="loadPoints"></param>
        /// <returns></returns>
        public static MechanicalBrakeCalculationResult CalculateMechanicalBraking(MechanicalModelData mechanicalModelData,
            MechanicalBrakeCatalogData catalogData, IReadOnlyList<ILoadPoint4MaxValues> loadPoints,
            double motorRatedTorque, double? motorStallTorque, double gearBoxRatio, double gearBoxMaxTorque, double totalInertiaAtRotor, double totalSystemRatio, bool mechanicalSystemAvailable, bool withEmegencyCheck)
        {
            // Every later step reads catalog values such as BrakingTorque and
            // WorkingCapacityPerBrakingOperation, so a missing catalog gives null instead of a
            // partly filled result.
            if (catalogData == null)
                return null;

            var result = new MechanicalBrakeCalculationResult();
            // -1 means no movement has been assigned yet, and it stays -1 when the method returns
            // at the first early exit below.
            result.MovementIndex = -1;
            result.ModelType = mechanicalModelData.ModelType;

            result.BrakingTorqueAtGearboxOutputLimit = gearBoxMaxTorque;
            result.BrakingEnergyLimit = catalogData.WorkingCapacityPerBrakingOperation.Value;
            // A missing maximum speed becomes 0, which FindCriticalResult treats as having no
            // speed limit.
            result.RpmLimit = catalogData.MaxSpeed?.Value ?? 0.0;
            result.SpeedDeratedBrakingTorque = catalogData.BrakingTorque.Value;
            result.SafetyFactorMotor = CalculateSafetyFactorMotor(catalogData.BrakingTorque.Value, motorRatedTorque, motorStallTorque);

            result.BrakeDelay = CalculateBrakeDelay(catalogData);
            // Without a load point the limit is the holding torque, or the nominal braking torque
            // when that is zero; it is recomputed once a load point has been chosen.
            result.GravitationalTorqueAtRotorLimit = CalculateGravitationalTorqueLimit(catalogData, null);

            // Each of these conditions returns only the static catalog values. Requiring at least
            // one load point with positive inertia also guarantees that loadPoints is not empty
            // for the First calls below.
            if (loadPoints == null || 
                !loadPoints.Any(x=>x.Inertia > 0.0) || //Remove invalid "zero" movements (not fully sized)
                mechanicalModelData.IsTorqueSinusoidal ||
                !mechanicalSystemAvailable)
                return result;

            // Ranking is by magnitude, so positive and negative regenerative gravity loads compete
            // alike.
            var loadPoint = loadPoints.OrderByDescending(x => Math.Abs(x.WorkLoadDueToGravityRegenerative)).First();
            result.MovementIndex = loadPoint.IndexOfMovement;
            result.GravitationalTorqueAtRotor = CalculateGravitationalTorque(loadPoint);
            result.GravitationalTorqueAtRotorLimit = CalculateGravitationalTorqueLimit(catalogData, loadPoint);

            // On this exit EmergencyCheckResults, AntiSlipDecelerationLimit and SafetyFactorLoad
            // are not assigned by this method.
            if (!withEmegencyCheck)
                return result;

            result.AntiSlipDecelerationLimit = mechanicalModelData?.PayloadAntiSlipAccelerationLimit ?? 0.0;
  
            // The critical result is a clone of the base result, so the static values carry over.
            // It replaces the movement index and the gravitational values chosen above with those
            // of the critical load point.
            var criticalResult = CalculateCriticalResult(result, catalogData, loadPoints,
                mechanicalModelData?.ModelType ?? ModelType.Undefined, gearBoxRatio, totalInertiaAtRotor, totalSystemRatio, result.BrakeDelay);




            // The load safety factor uses its own load point, the one with the largest combined
            // regenerative gravity and friction load. This can be a different movement than the
            // critical result whose speed-derated torque it divides.
            var loadPointTorques = loadPoints.OrderByDescending(x => Math.Abs(x.WorkLoadDueToGravityRegenerative + x.WorkLoadDueToFrictionRegenerative)).First();
            criticalResult.SafetyFactorLoad = CalculateSafetyFactorLoad(criticalResult.SpeedDeratedBrakingTorque, loadPointTorques);


            return criticalResult;
        }

        /// <summary>
        /// Each load point is evaluated on its own clone, so per-point values never overwrite each
        /// other. This includes points with zero inertia, since the caller only required that at
        /// least one point has positive inertia.
        /// </summary>
        private static MechanicalBrakeCalculationResult CalculateCriticalResult(MechanicalBrakeCalculationResult catalogResult,
            MechanicalBrakeCatalogData catalogData, IReadOnlyList<ILoadPoint4MaxValues> loadPoints,
            ModelType modelType, double gearBoxRatio, double totalInertiaAtRotor, double totalSystemRatio, double brakeDelay)
        {

            var calculationResults = new List<MechanicalBrakeCalculationResult>();
            foreach (var loadPoint in loadPoints)
            {
                var calculationResult = catalogResult.Clone();
                calculationResult.MovementIndex = loadPoint.IndexOfMovement;
                calculationResult.EmergencyCheckResults = CalculateEmergencyBraking(catalogData, loadPoint, modelType,
                    brakeDelay, gearBoxRatio, totalInertiaAtRotor, totalSystemRatio);
                calculationResult.SpeedDeratedBrakingTorque = calculationResult.EmergencyCheckResults.SpeedDeratedBrakingTorque;
                calculationResult.GravitationalTorqueAtRotor = CalculateGravitationalTorque(loadPoint);
                calculationResult.GravitationalTorqueAtRotorLimit = CalculateGravitationalTorqueLimit(catalogData, loadPoint);
                calculationResults.Add(calculationResult);
            }
            return FindCriticalResult(calculationResults);
        }

        /// <summary>
        /// Phase one lasts the brake delay, and only the regenerative gravity and friction load
        /// acts on the rotor inertia. Phase two starts from the speed reached and adds the
        /// speed-derated brake torque to that load until standstill.
        /// </summary>
        private static MechanicalBrakeEmergencyCalculationResult CalculateEmergencyBraking(MechanicalBrakeCatalogData catalogData, ILoadPoint4MaxValues loadPoint, ModelType modelType,
            double brakeDelay, 
            double gearBoxRatio, 
            double totalInertiaAtRotor, 
            double totalSystemRatio)
        {
            var result = new MechanicalBrakeEmergencyCalculationResult();

            // Such points return a result with none of its fields assigned here.
            if (loadPoint.TotalEfficiency.Equals(0.0) || (!Compare.Double.IsGreater(Math.Abs(loadPoint.WorkSpeed), 0.0) && !Compare.Double.IsGreater(Math.Abs(loadPoint.WorkLoad), 0.0)))
                return result;

            result.RpmAtBrakeSignal = loadPoint.WorkSpeed;
            var initialAngularVelocity = loadPoint.WorkSpeed.Rpm2Angular();
            var directionOfInitialVelocity = 0;
            // At standstill the sign of the total work load sets the direction, with +1 when that
            // load is also zero; otherwise the sign of the speed sets it.
            var zeroInitialVelocity = Compare.Double.IsEqual(initialAngularVelocity, 0.0);
            if (zeroInitialVelocity)
            {
                //Initial velocity = 0. Use load torque for direction.
                directionOfInitialVelocity = Compare.Double.IsEqual(loadPoint.WorkLoad, 0.0) ? 1 : Math.Sign(loadPoint.WorkLoad);
            }
            else
                directionOfInitialVelocity = Math.Sign(initialAngularVelocity);

            var loadTorqueAtRotor = loadPoint.WorkLoadDueToGravityRegenerative + loadPoint.WorkLoadDueToFrictionRegenerative;
            // Sign example: direction +1 and load torque -10 give +10. CalculateVelocity adds
            // direction times this value over inertia times time, so a non-negative value raises
            // the speed magnitude during the delay and a negative one lowers it.
            var loadTorqueAtRotorAgainstMotion = -1 * directionOfInitialVelocity * loadTorqueAtRotor;            
            // Only the part of the load point's inertia above totalInertiaAtRotor is scaled by
            // TotalEfficiency. For example, inertia 0.5, totalInertiaAtRotor 0.1 and efficiency
            // 0.9 give 0.4 × 0.9 + 0.1 = 0.46.
            var rotorInertiaAtRotor = (loadPoint.Inertia - totalInertiaAtRotor) * loadPoint.TotalEfficiency +
                                      totalInertiaAtRotor;
            var decellerationAfterBrakeDelay = loadTorqueAtRotorAgainstMotion / rotorInertiaAtRotor;

            var actualBrakeDelay = brakeDelay;
            double angularVelocityAfterBrakeDelay;
            double rotationAfterBrakeDelay;

            // Example: 100 rad/s, direction +1, value 10 over inertia 0.5 = 20 rad/s² and a delay
            // of 0.05 s give 101 rad/s and (100 + 101) / 2 × 0.05 = 5.025 rad.
            if (decellerationAfterBrakeDelay >= 0)
            {
                // reversing load case. Recalculate direction if needed
                if (zeroInitialVelocity)
                    directionOfInitialVelocity = Compare.Double.IsEqual(loadTorqueAtRotor, 0.0) ? 1 : Math.Sign(-loadTorqueAtRotor);

                angularVelocityAfterBrakeDelay =
                    CalculateVelocity(directionOfInitialVelocity, initialAngularVelocity, decellerationAfterBrakeDelay, brakeDelay);

                rotationAfterBrakeDelay = CalculateDistance(initialAngularVelocity, angularVelocityAfterBrakeDelay, brakeDelay);
            }
            else
            {
                //Negative deceleration. A braking without brake is happening at default. Check it the braking happens within brakeDelay
                var timeToStopWithoutBrake = Math.Abs(initialAngularVelocity/decellerationAfterBrakeDelay);
                if (timeToStopWithoutBrake > brakeDelay)
                {
                    angularVelocityAfterBrakeDelay = CalculateVelocity(directionOfInitialVelocity, initialAngularVelocity, decellerationAfterBrakeDelay, brakeDelay);
                    rotationAfterBrakeDelay = CalculateDistance(initialAngularVelocity, angularVelocityAfterBrakeDelay, brakeDelay);
                }
                else //Braking without brake happens within brakeDelay -> brake actively from initial speed to zero (if torque is OK)
                {
                    // The load alone stops the motor before the brake engages, so the delay phase
                    // is cut short to that stopping time.
                    rotationAfterBrakeDelay = CalculateDistance(initialAngularVelocity, 0, timeToStopWithoutBrake);
                    angularVelocityAfterBrakeDelay = 0;
                    actualBrakeDelay = timeToStopWithoutBrake;

                    // When gravity outweighs friction, the load drives the motor back from zero,
                    // opposite to the initial direction, for the rest of the delay. The distance
                    // covered before the reversal is stored separately, and the full brake delay
                    // is restored.
                    if (Math.Abs(loadPoint.WorkLoadDueToFrictionRegenerative) < Math.Abs(loadPoint.WorkLoadDueToGravityRegenerative))
                    {
                        loadTorqueAtRotorAgainstMotion = Math.Abs(loadPoint.WorkLoadDueToGravityRegenerative) - Math.Abs(loadPoint.WorkLoadDueToFrictionRegenerative);
                        var remainingBrakeDelay = brakeDelay - timeToStopWithoutBrake;
                        var decelerationAfterBrakeDelayAfterReversal = loadTorqueAtRotorAgainstMotion / rotorInertiaAtRotor;
                        angularVelocityAfterBrakeDelay =
                            CalculateVelocity(-directionOfInitialVelocity, 0, decelerationAfterBrakeDelayAfterReversal, remainingBrakeDelay);
                        result.ReversalDistanceAtPayload = CalculateValueAtPayload(modelType, rotationAfterBrakeDelay, totalSystemRatio);


                        rotationAfterBrakeDelay += CalculateDistance(0, angularVelocityAfterBrakeDelay, remainingBrakeDelay);
                        actualBrakeDelay = brakeDelay;
                    }
                }
            }

            result.RpmWhenBrakingStarts = angularVelocityAfterBrakeDelay.AngularVelocity2Rpm();
            // This load term is added to the brake torque in the deceleration, so a load that
            // drives the motion lowers the net deceleration.
            var mechanicalBrakeTorqueAtRotor = loadTorqueAtRotorAgainstMotion*(-1.0);

            // The rotor-side inertia is passed reflected to the gearbox output by the square of
            // the ratio.
            result.BrakingTorqueAtGearboxOutput = CalculateBrakingTorqueAtGearboxOutput((catalogData.BrakingTorqueMax?.Value ?? 0.0), gearBoxRatio, mechanicalBrakeTorqueAtRotor, rotorInertiaAtRotor * Math.Pow(gearBoxRatio, 2),
                totalInertiaAtRotor);


            // Derating uses the speed at the moment the brake engages, not the speed at the brake
            // signal.
            result.SpeedDeratedBrakingTorque = GetSpeedDeratedTorque(catalogData, result.RpmWhenBrakingStarts);

            // Example: derated torque 30, load term -10 and inertia 0.5 give 40 rad/s². From 101
            // rad/s the stop takes 2.525 s and about 127.5 rad, so the braking energy is about 30
            // × 127.5 ≈ 3826. A non-positive deceleration makes both the time and the rotation
            // infinite.
            var deceleration = CalculateDeceleration(result.SpeedDeratedBrakingTorque, mechanicalBrakeTorqueAtRotor, rotorInertiaAtRotor);
            // For rotary models the deceleration is passed through without angle conversion; for
            // linear models it is still scaled to payload distance.
            result.DecelerationOfPayload = CalculateValueAtPayload(modelType, deceleration, totalSystemRatio, false);

            var brakingTime = CalculateBrakingTime(angularVelocityAfterBrakeDelay, deceleration);
            result.TotalStoppingDuration = actualBrakeDelay + brakingTime;

            var rotationDuringBraking = double.IsInfinity(brakingTime) ? double.PositiveInfinity : CalculateDistance(directionOfInitialVelocity * angularVelocityAfterBrakeDelay, 0, brakingTime);

            result.BrakingEnergy = result.SpeedDeratedBrakingTorque * Math.Abs(rotationDuringBraking);

            // The delay-phase rotation is made direction-relative here, while the braking-phase
            // rotation already has its sign from the direction-scaled start velocity.
            var totalRotation = directionOfInitialVelocity * rotationAfterBrakeDelay + rotationDuringBraking;
            result.StoppingDistanceAtPayload = CalculateValueAtPayload(modelType, totalRotation, totalSystemRatio);

            return result;
        }
        /// <summary>
        /// The direction turns the signed acceleration term into a change of velocity along or
        /// against the initial motion.
        /// </summary>
        private static double CalculateVelocity(int direction, double startVelocity, double acceleration, double duration)
        {
            return startVelocity + direction * acceleration * duration;
        }

        /// <summary>
        /// With constant acceleration, distance is the mean of start and end velocity times
        /// duration, e.g. (100 + 80) / 2 × 0.05 = 4.5.
        /// </summary>
        private static double CalculateDistance(double startVelocity, double endVelocity, double duration)
        {
            return (startVelocity + endVelocity) / 2.0 * duration;
        }
        
        /// <summary>
        /// For a linear model with a defined ratio, radians become rotations and are multiplied by
        /// the payload distance per rotor rotation. Otherwise radians become an angle, unless
        /// convertToAngle is false, in which case the value passes through unchanged.
        /// </summary>
        private static double CalculateValueAtPayload(ModelType modelType, double valueAtMotor, double distanceAtPayloadPerRotorRotationRatio, bool convertToAngle = true)
        {
            var valueAtPayload = valueAtMotor;
            if (modelType == ModelType.LinearModel && !double.IsNaN(distanceAtPayloadPerRotorRotationRatio))
            {
                valueAtPayload = valueAtMotor.RadianToRotation();
                valueAtPayload *= distanceAtPayloadPerRotorRotationRatio;
            }
            else if (convertToAngle)
            {
                valueAtPayload = valueAtMotor.RadianToAngle();
            }
            return valueAtPayload;
        }

        /// <summary>
        /// Priority: first, the point with the largest gravitational torque wins if it exceeds its
        /// holding limit. Next, the first point in load-point order whose speed exceeds the rpm
        /// limit wins. Otherwise the point with the highest braking energy wins, and the earliest
        /// point is kept on ties.
        /// </summary>
        private static MechanicalBrakeCalculationResult FindCriticalResult(List<MechanicalBrakeCalculationResult> calculationResults)
        {
            var startValue = double.MinValue;
            MechanicalBrakeCalculationResult criticalResult = null;

            // GravitationalTorqueAtRotor is already stored as an absolute value, so the direct
            // comparison with the limit below does not depend on sign.
            var criticalByGravity = calculationResults.OrderByDescending(x => Math.Abs(x.GravitationalTorqueAtRotor)).FirstOrDefault();
            if (criticalByGravity != null)
            {
                if (criticalByGravity.GravitationalTorqueAtRotor > criticalByGravity.GravitationalTorqueAtRotorLimit)
                {
                    return criticalByGravity;
                }
            }

            foreach (var result in calculationResults)
            {
                var speedAtBrakeSignal = Math.Abs(result.EmergencyCheckResults.RpmAtBrakeSignal);
                var speedWhenBrakingStarts = Math.Abs(result.EmergencyCheckResults.RpmWhenBrakingStarts);
                // A zero rpm limit means the catalog gives no maximum speed, so the speed checks
                // are skipped.
                if (result.RpmLimit > 0 && (speedAtBrakeSignal > result.RpmLimit || speedWhenBrakingStarts > result.RpmLimit))
                {

                    return result;
                }


                // Starting at double.MinValue lets the first finite or infinite energy be taken; a
                // NaN energy never compares greater and is never chosen here.
                if (result.EmergencyCheckResults.BrakingEnergy > startValue)
                {
                    startValue = result.EmergencyCheckResults.BrakingEnergy;
                    criticalResult = result;
                }
            }

            // if no critical result was found choose the point with the highest speed at brake signal
            if (criticalResult == null)
                criticalResult = calculationResults.OrderByDescending(x => Math.Abs(x.EmergencyCheckResults.RpmAtBrakeSignal)).First();

            return criticalResult;
        }

        /// <summary>
        /// Returns the brake torque left at the gearbox output after the share needed to decelerate
        /// the rotor inertia is subtracted. Example: max 10, ratio 5, static 2, output inertia 50
        /// and rotor inertia 1 give acceleration 8 × 5 / 50 = 0.8, inertia torque 1 × 25 × 0.8 =
        /// 20, and 50 - 20 = 30. Negative results are clamped to 0.
        /// </summary>
        internal static double CalculateBrakingTorqueAtGearboxOutput(double maxBrakingTorque, double gearboxRatio, double staticBrakingTorqueAtRotor, double totalInertiaAtGearboxOutput, double inertiaAtRotor)
        {
            var accelerationDueInertiaAtRotor = (maxBrakingTorque - staticBrakingTorqueAtRotor) * gearboxRatio / totalInertiaAtGearboxOutput;
            var rotorInertiaTorqueAtGearboxOutput = inertiaAtRotor * Math.Pow(gearboxRatio, 2.0) * accelerationDueInertiaAtRotor;

            var brakingTorqueAtGearboxOutput = maxBrakingTorque * gearboxRatio - rotorInertiaTorqueAtGearboxOutput;
            return brakingTorqueAtGearboxOutput > 0.0 ? brakingTorqueAtGearboxOutput : 0.0;
        }

        internal static double CalculateSafetyFactorMotor(double brakingTorque, double ratedTorque, double? stallTorque)
        {
            // Stall torque takes precedence over rated torque when present. For example, braking
            // torque 12 over stall torque 8 gives 1.5, and a zero reference torque yields 0
            // instead of infinity.
            var torque = stallTorque ?? ratedTorque;
            if (torque.Equals(0.0))
                return 0.0;
            return brakingTorque / torque;
        }

        internal static double CalculateSafetyFactorLoad(double speedDeratedBrakingTorque, ILoadPoint4MaxValues loadPoint)
        {
            if (loadPoint == null)
                return double.PositiveInfinity;

            var loadTorqueAtRotor = loadPoint?.WorkLoadDueToGravityRegenerative + loadPoint?.WorkLoadDueToFrictionRegenerative ?? 0.0;

            // Avoid NaN is the result
            if (!(Math.Abs(loadTorqueAtRotor) > 0.0000001))
                return double.PositiveInfinity;

            // The quotient keeps the sign of the load torque, so a negative combined load gives a
            // negative factor.
            return speedDeratedBrakingTorque / loadTorqueAtRotor;
        }

        internal static double CalculateBrakeDelay(MechanicalBrakeCatalogData catalogData)
        {
            if (catalogData == null)
                return 0.0;

            // The first application time counts fully and the second counts half, e.g. 0.03 + 0.04
            // / 2 = 0.05.
            return catalogData.BrakeApplicationTime1.Value + (catalogData.BrakeApplicationTime2.Value / 2.0);
        }

        internal static double CalculateGravitationalTorque(ILoadPoint4MaxValues loadPoint)
        {
            if (loadPoint == null)
                return 0.0;
            // The gravity load without efficiency is taken as an absolute value, so it can be
            // compared with the unsigned limit.
            return Math.Abs(loadPoint.WorkLoadDueToGravityWithoutEfficiency);
        }

        internal static double CalculateGravitationalTorqueLimit(MechanicalBrakeCatalogData catalogData, ILoadPoint4MaxValues loadPoint)
        {
            // A missing or zero holding torque falls back to the nominal braking torque, and the
            // load point's friction adds to it. For example, holding 0, braking 12 and friction
            // -1.5 give 13.5.
            double gravitationalTorqueLimit = catalogData.HoldingTorque?.Value ?? 0.0;
            if (Compare.Double.IsEqual(gravitationalTorqueLimit, 0.0))
            {
                gravitationalTorqueLimit = catalogData?.BrakingTorque.Value ?? 0.0;
            }

            if (loadPoint != null)
                gravitationalTorqueLimit += Math.Abs(loadPoint.WorkLoadDueToFrictionWithoutEfficiency);

            return gravitationalTorqueLimit;
        }

        internal static double GetSpeedDeratedTorque(MechanicalBrakeCatalogData catalogData, double rotorSpeed)
        {
            var absRotorSpeed = Math.Abs(rotorSpeed);
            // With no curve, or a speed at or below 100 in the unit passed (callers pass rpm), the
            // nominal braking torque applies without derating.
            if (catalogData?.DeratingCurveForSpeed?.CurvePoints == null || catalogData.DeratingCurveForSpeed.CurvePoints.Count == 0 || absRotorSpeed <= 100)
                return catalogData?.BrakingTorque.Value ?? 0.0;

            // The factor comes from the point with the smallest X at or above the speed, keeping
            // the earliest on ties; above the whole curve the smallest Y is used. Example: points
            // (1000, 1.0), (3000, 0.8), (5000, 0.6) give 0.8 at speed 2500 and 0.6 at speed 6000.
            var candidates = catalogData.DeratingCurveForSpeed.CurvePoints.Where(x => x.X >= absRotorSpeed).ToList();
            var bestValue = 1.0;
            if (!candidates.Any())
            {
                bestValue = catalogData.DeratingCurveForSpeed.CurvePoints.Min(x => x.Y);
            }

            var distance = double.MaxValue;
            foreach (var candidate in candidates)
            {
                if (Math.Abs(candidate.X - absRotorSpeed) < distance)
                {
                    distance = Math.Abs(candidate.X - absRotorSpeed);
                    bestValue = candidate.Y;
                }
            }
            return catalogData.BrakingTorque.Value * bestValue;
        }

        /// <summary>
        /// A non-positive inertia yields infinity, so the stop then counts as instantaneous.
        /// </summary>
        private static double CalculateDeceleration(double brakingTorqueValue, double staticBrakingTorque, double inertia)
        {
            if (inertia > 0)
                return (brakingTorqueValue + staticBrakingTorque) / inertia;

            return double.PositiveInfinity;
        }

        /// <summary>
        /// A non-positive deceleration means the brake cannot stop the motion. This is reported as
        /// infinite time, which the caller passes on to the braking rotation.
        /// </summary>
        private static double CalculateBrakingTime(double angularVelocityAfterBrakeDelay, double decelerationOfPayload)
        {
            if (decelerationOfPayload > 0)
                return Math.Abs(angularVelocityAfterBrakeDelay / decelerationOfPayload);
            
            return double.PositiveInfinity;
        }
    }
}
