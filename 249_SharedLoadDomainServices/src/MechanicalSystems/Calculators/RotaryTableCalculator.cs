/*
 * Calculates torques for a rotary table that may be tilted. Table mass, inertia and friction
 * torque are read by name and scaled by the load-distribution shares, and input values are
 * converted from radians to rotations. Each segment's torque combines a gravity torque that varies
 * with angular position, a friction torque set by direction, and an inertia torque. The base class
 * supplies the tilt-based gravitational force, which the effect method turns into torque using the
 * center-of-mass distance.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators {
    public class RotaryTableCalculator : RotaryMechanicsCalculatorBase {
        protected double StartingAngle { get; init; }
        protected double TiltingAngle { get; init; }
        protected double MassObjects { get; init; }
        protected double TotalInertia { get; init; }
        protected double AdditionalInertiaLoadSide { get; init; }
        protected double CenterOfMassDistance { get; init; }
        protected double CenterOfMassAngle { get; init; }

        public RotaryTableCalculator(IList<ParameterValue> parameterValues,
            LoadDistribution loadDistribution)
            : base(parameterValues, loadDistribution) {
            // Without parameters every value here stays 0 and no scaling is needed.
            if (parameterValues is null) {
                return;
            }

            foreach (ParameterValue parameterValue in parameterValues) {
                // Unknown names are ignored and null values become 0; InertiaLoad is taken as
                // given, including negative values.
                switch (parameterValue.Name) {
                    case "CenterOfMassPolarDistance":
                        CenterOfMassDistance = parameterValue.Value ?? 0;
                        break;
                    case "CenterOfMassPolarAngle":
                        CenterOfMassAngle = parameterValue.Value ?? 0;
                        break;
                    case "TotalMass":
                        MassObjects = parameterValue.Value ?? 0;
                        break;
                    case "TotalInertia":
                        TotalInertia = parameterValue.Value ?? 0;
                        break;
                    case "InertiaLoad":
                        AdditionalInertiaLoadSide = parameterValue.Value ?? 0;
                        break;
                    case "TiltingAngle":
                        TiltingAngle = parameterValue.Value ?? 0;
                        break;
                    case "StartingAngularPosition":
                        StartingAngle = parameterValue.Value ?? 0;
                        break;
                }
            }

            // Mass, inertia and friction torque get the symmetric gantry share and the moving-load
            // share. The inertia load, the center-of-mass values and the angles stay unscaled.
            MassObjects *= GantrySettings.LoadDistributionOfSymmetricLoad;
            TotalInertia *= GantrySettings.LoadDistributionOfSymmetricLoad;
            FrictionTorque *= GantrySettings.LoadDistributionOfSymmetricLoad;
            
            MassObjects *= MainSubSettings.LoadDistributionOfMovingLoad;
            FrictionTorque *= MainSubSettings.LoadDistributionOfMovingLoad;
            TotalInertia *= MainSubSettings.LoadDistributionOfMovingLoad;
        }

        protected override void CalculateKineticsAtMechanicInput(double gravitationalForce, double frictionalForce, LoadSegment loadSegment) {
            if (loadSegment is null) {
                return;
            }
            // Sign of the direction of motion; the friction torque below is multiplied by it.
            int sign = CalculatorHelper.GetSignOfMovement(loadSegment);
            // The starting position is shifted by −90 degrees. Together with the cosine below, a
            // start of 90 degrees with center-of-mass angle 0 at location 0 gives cos 0 = 1 and
            // full gravity torque, while a start of 0 gives cos(−π/2) = 0.
            double startingAngle = StartingAngle - 90;
            double loadAngleStart = loadSegment.StartLocation + startingAngle.AngleToRadian() +
                                    CenterOfMassAngle.AngleToRadian();
            double loadAngleEnd = loadSegment.EndLocation + startingAngle.AngleToRadian() + CenterOfMassAngle.AngleToRadian();
            // The gravity torque is the lever arm times the force component at the current
            // position; the same value goes into the regenerative and without-efficiency fields.
            loadSegment.StartEffectGravity = CalculateGraviationalTorque(gravitationalForce * Math.Cos(loadAngleStart));
            loadSegment.EndEffectGravity = CalculateGraviationalTorque(gravitationalForce * Math.Cos(loadAngleEnd));
            loadSegment.StartEffectGravityRegenerative = loadSegment.StartEffectGravity;
            loadSegment.EndEffectGravityRegenerative = loadSegment.EndEffectGravity;
            loadSegment.StartEffectGravityWithoutEfficiency = loadSegment.StartEffectGravity;
            loadSegment.EndEffectGravityWithoutEfficiency = loadSegment.EndEffectGravity;

            // All six friction fields get the constant friction torque with the movement sign;
            // position and masses play no part.
            loadSegment.StartEffectFriction = loadSegment.EndEffectFriction =
                    loadSegment.StartEffectFrictionRegenerative = loadSegment.EndEffectFrictionRegenerative =
                        loadSegment.StartEffectFrictionWithoutEfficiency =
                            loadSegment.EndEffectFrictionWithoutEfficiency = FrictionTorque * sign;
                
            // StartEffectStatic and EndEffectStatic used below come from this call.
            loadSegment = CalculatorHelper.CalculateStaticEffects(loadSegment);
            
            double additionalInertia = loadSegment.AddTorque * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad;
            // Acceleration is converted from rotations to radians before it is multiplied by
            // inertia. Example: MaxInertia 2 and acceleration 1 give 2·2π ≈ 12.57, plus the scaled
            // AddTorque.
            double inertiaStart = loadSegment.MaxInertia * loadSegment.StartAcceleration.RotationToRadian() + additionalInertia;
            double inertiaEnd = loadSegment.MaxInertia * loadSegment.EndAcceleration.RotationToRadian() + additionalInertia;
            
            loadSegment.StartEffect = loadSegment.StartEffectStatic + inertiaStart;
            loadSegment.EndEffect = loadSegment.EndEffectStatic + inertiaEnd;
            // The pause-time adjustment runs last so that it sees the final effects.
            loadSegment = CalculatorHelper.AdjustEffectsAccordingToPauseTime(loadSegment);
        }

        protected override double GetInertiaOfMechanicsAtInput(LoadSegment loadSegment, double? motorWeight = null) {
            if (loadSegment is null) {
                return 0;
            }

            // Total inertia is the table inertia, plus the inertia load, plus the segment mass as
            // a point mass at its polar distance, plus the segment's added inertia. Example:
            // PolarDistance 0.5 and a scaled AddMass of 4 add 0.25·4 = 1.
            double brakeInertia = loadSegment.AddInertia * GantrySettings.LoadDistributionOfSymmetricLoad * MainSubSettings.LoadDistributionOfMovingLoad;
            double loadAndMountInertia = Math.Pow(loadSegment.PolarDistance, 2) * (loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad);
            double result = TotalInertia + AdditionalInertiaLoadSide + loadAndMountInertia + brakeInertia;
            return result;
        }

        protected override double CalculateGravitationalForce(LoadSegment loadSegment, double angle,
            double? motorWeight = null) {
            if (loadSegment is null) {
                return 0;
            }

            // Only the tilt produces a gravity force. The angle is the tilt plus the segment
            // offset in degrees, so at 0 the force, and with it the gravity torque, is 0.
            return ((loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad + MassObjects) * 
                    GravitationalAcceleration * Math.Sin(angle.AngleToRadian()));
        }

        protected override double CalculateFrictionForceByMasses(LoadSegment loadSegment, double angle, double? motorWeight = null,
            double? attractionForce = null) {
            // Friction enters as FrictionTorque in the effect method, so no friction force is
            // passed on.
            return 0;
        }

        protected override LoadCycleData ConvertUnitsIfNeccessary(LoadCycleData output) {
            // Runs before the payload snapshot, so all later steps see rotation units.
            output.Load = CalculatorHelper.ConvertRadianToRotation(output.Load);
            return output;
        }

        private double CalculateGraviationalTorque(double gravitationalFroce) {
            // CenterOfMassDistance acts as the lever arm; with a distance of 0 the gravity torque
            // is 0.
            double result = CenterOfMassDistance * gravitationalFroce;
            return result;
        }

        public override bool IsTorqueSinusoidal() {
            // Requires the tilt, the table mass and the lever arm all to be above zero under
            // Compare.Double's comparisons.
            return Compare.Double.IsGreater(Math.Abs(TiltingAngle), 0) &&
                   Compare.Double.IsGreater(MassObjects, 0) && Compare.Double.IsGreater(CenterOfMassDistance, 0);
        }
        
        protected override double GetAngle() {
            return TiltingAngle;
        }
    }
}
