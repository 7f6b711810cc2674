/*
 * Converts linear ball-screw motion into spindle torques and inertia, segment by segment. The
 * constructor reads the lead, spindle diameter and spindle inertia from the parameter list,
 * derives the pitch angle, and scales mass, spindle inertia and friction torque by the gantry and
 * main/sub load-distribution factors. CalculateKineticsAtMechanicInput then fills each segment's
 * gravity, friction, static and total effects. It decides per segment end whether energy flows
 * back from the load, and for each effect it multiplies by Efficiency when the flow is
 * regenerative or divides by it when the drive is motoring. It finishes with the shared
 * static-effect and pause-time rules in CalculatorHelper.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators
{
    public class BallScrewCalculator : LinearMechanicsCalculatorBase
    {
        protected double BallScrewLeadScrewPitch { get; init; }
        protected double BallScrewSpindleDiameter { get; init; }
        protected double PitchAngle { get; init; }
        protected double FrictionAngleBackDrive { get; init; }
        protected double SpindleMomentOfInertia { get; init; }
        protected double BallScrewSpindleRadius { get; init; }

        /// <summary>
        /// Parameters with unknown names are ignored. A null list returns before the pitch angle is
        /// derived and before any distribution scaling, so PitchAngle stays 0 and Mass keeps the
        /// base value.
        /// </summary>
        public BallScrewCalculator(IList<ParameterValue> parameterValues, Shared.Load.DomainModel.LoadDistribution loadDistribution) : base(parameterValues, loadDistribution)
        {
            if (parameterValues == null) return;
            foreach (ParameterValue mechanicsValue in parameterValues)
            {
                switch (mechanicsValue.Name)
                {
                    case "LeadscrewPitch":
                        // A missing lead value becomes 0.001, while a missing diameter or inertia
                        // becomes 0.
                        BallScrewLeadScrewPitch = mechanicsValue.Value.GetValueOrDefault(0.001);
                        break;

                    case "SpindleDiameter":
                        BallScrewSpindleDiameter = mechanicsValue.Value.GetValueOrDefault();
                        BallScrewSpindleRadius = BallScrewSpindleDiameter / 2;
                        break;

                    case "SpindleMomentOfInertia":
                        SpindleMomentOfInertia = mechanicsValue.Value.GetValueOrDefault();
                        break;

                    default:
                        break;
                }
            }

            // The pitch angle is atan(lead / (π·d)). For example, lead 0.01 and d 0.02 give
            // atan(0.159) ≈ 0.158 rad.
            PitchAngle = Math.Atan(BallScrewLeadScrewPitch / Math.PI / BallScrewSpindleDiameter);
            // The back-drive friction angle is the pitch angle minus the angle whose tangent has
            // been reduced by Efficiency. With Efficiency 1 it is 0.
            FrictionAngleBackDrive = PitchAngle - Math.Atan(Math.Tan(PitchAngle) * Efficiency);

            // Only part of the load is equally distributed in gantry scenario
            Mass = Mass * GantrySettings.LoadDistributionOfSymmetricLoad;
            
            // Load distribution for load moving towards motor 
            Mass = Mass * MainSubSettings.LoadDistributionOfMovingLoad;
            // Spindle inertia and friction torque are scaled only by the moving-load share, while
            // Mass also receives the symmetric gantry share.
            SpindleMomentOfInertia = SpindleMomentOfInertia * MainSubSettings.LoadDistributionOfMovingLoad;
            FrictionTorque = FrictionTorque * MainSubSettings.LoadDistributionOfMovingLoad;
        }

        protected override void CalculateKineticsAtMechanicInput(double gravitationalForce, double frictionalForce,
                                                                        LoadSegment loadSegment)
        {
            if (loadSegment == null)
            {
                return;
            }
                
            var signOfMovement = CalculatorHelper.GetSignOfMovement(loadSegment);

            // The regenerative variants always multiply by Efficiency, whatever the actual energy
            // direction of the segment.
            var gravitationalTorqueWithEfficiency = EffectiveTorqueOnSpindle(isRegenerative: true, gravitationalForce);
            var frictionalTorqueWithEfficiency = EffectiveTorqueOnSpindle(isRegenerative: true, frictionalForce) + FrictionTorque;

            loadSegment.StartEffectGravityRegenerative = loadSegment.EndEffectGravityRegenerative = gravitationalTorqueWithEfficiency;
            // Friction takes the sign of the movement, while gravity keeps its own sign.
            loadSegment.StartEffectFrictionRegenerative = loadSegment.EndEffectFrictionRegenerative = signOfMovement * frictionalTorqueWithEfficiency;

            loadSegment.StartEffectGravityWithoutEfficiency = loadSegment.EndEffectGravityWithoutEfficiency = TorqueOnSpindle(gravitationalForce);
            loadSegment.StartEffectFrictionWithoutEfficiency = loadSegment.EndEffectFrictionWithoutEfficiency = signOfMovement * (TorqueOnSpindle(frictionalForce) + FrictionTorque); 

            // force, converted to the mechanism
            var gravitationalTorqueMechanismForceSegStart = (GetLinearMovingMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad) * loadSegment.StartAcceleration * GetDistancePerRotation() + signOfMovement * loadSegment.AddForce * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad;
            // The end-of-segment counterpart of the start value above differs only in using
            // EndAcceleration. The asymmetric payload mass and the added force are scaled by both
            // distribution factors.
            var gravitationalTorqueMechanismForceSegEnd = (GetLinearMovingMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad) * loadSegment.EndAcceleration * GetDistancePerRotation() + signOfMovement * loadSegment.AddForce * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad;

            // The net force at each end, combining dynamic, gravity and direction-signed friction,
            // decides below whether that end is regenerative.
            var fSumSegStart = gravitationalTorqueMechanismForceSegStart + gravitationalForce + signOfMovement * frictionalForce;
            var fSumSegEnd = gravitationalTorqueMechanismForceSegEnd + gravitationalForce + signOfMovement * frictionalForce;

            loadSegment.IsStartRegenerative = IsRegenerativeWithoutEfficiency(fSumSegStart, loadSegment);
            loadSegment.IsEndRegenerative = IsRegenerativeWithoutEfficiency(fSumSegEnd, loadSegment);

            // torque, converted to the spindle with considering the direction of the system energy conversion
            var gravitationalTorqueMechanismSpindle = EffectiveTorqueOnSpindle(loadSegment.IsStartRegenerative, gravitationalForce);
            var frictionalTorqueMechanismSpindle = EffectiveTorqueOnSpindle(loadSegment.IsStartRegenerative, frictionalForce);

            // friction, converted to the spindle with direction of the movement
            var gravitationalTorqueMechanismSpindleStaticEffect = gravitationalForce + signOfMovement * frictionalForce;
            // FrictionTorque already acts at the spindle, so only the efficiency is applied and no
            // lead conversion is needed.
            var frictionTorqueMechanismSpindleStaticEffectStart = loadSegment.IsStartRegenerative ? signOfMovement * FrictionTorque * Efficiency : signOfMovement * FrictionTorque / Efficiency;
            var frictionTorqueMechanismSpindleStaticEffectEnd = loadSegment.IsEndRegenerative ? signOfMovement * FrictionTorque * Efficiency : signOfMovement * FrictionTorque / Efficiency;

            // torque, converted to the spindle with direction of the movement
            loadSegment.StartEffectGravity = loadSegment.EndEffectGravity = gravitationalTorqueMechanismSpindle;
            loadSegment.StartEffectFriction = signOfMovement * frictionalTorqueMechanismSpindle + frictionTorqueMechanismSpindleStaticEffectStart;
            loadSegment.EndEffectFriction = signOfMovement * frictionalTorqueMechanismSpindle + frictionTorqueMechanismSpindleStaticEffectEnd;

            loadSegment.StartEffectStatic = EffectiveTorqueOnSpindle(loadSegment.IsStartRegenerative, gravitationalTorqueMechanismSpindleStaticEffect)
                + frictionTorqueMechanismSpindleStaticEffectStart;

            loadSegment.EndEffectStatic = EffectiveTorqueOnSpindle(loadSegment.IsEndRegenerative, gravitationalTorqueMechanismSpindleStaticEffect)
                + frictionTorqueMechanismSpindleStaticEffectEnd;

            // CalculateStaticEffects sets the static effects from the gravity and friction fields
            // written above, or from the pause rules if the segment is a pause.
            loadSegment = CalculatorHelper.CalculateStaticEffects(loadSegment);

            var additionalTorque = loadSegment.AddTorque * signOfMovement * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad;
            var additionalTorqueEnd = loadSegment.AddTorque * signOfMovement * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad;

            // The added torque is reduced by Efficiency when regenerative and increased when
            // motoring. For example, 2 Nm with η 0.9 gives 1.8 or 2.22.
            additionalTorque = loadSegment.IsStartRegenerative ? additionalTorque * Efficiency : additionalTorque / Efficiency;
            additionalTorqueEnd = loadSegment.IsEndRegenerative ? additionalTorqueEnd * Efficiency : additionalTorqueEnd / Efficiency;

            // Only the rotating inertia is scaled by the symmetric share. The linear masses enter
            // through the force term.
            var inertia = SpindleMomentOfInertia + AdditionalInertiaLoadSide + loadSegment.AddInertia * GantrySettings.LoadDistributionOfSymmetricLoad * MainSubSettings.LoadDistributionOfMovingLoad;
            
            var startEffect = EffectiveTorqueOnSpindle(loadSegment.IsStartRegenerative, gravitationalTorqueMechanismForceSegStart)
                + inertia * loadSegment.StartAcceleration.RotationToRadian() + additionalTorque;
            
            // The dynamic part at each end is the efficiency-adjusted acceleration-force torque,
            // plus inertia times acceleration converted to rad/s², plus the added torque.
            var endEffect = EffectiveTorqueOnSpindle(loadSegment.IsEndRegenerative, gravitationalTorqueMechanismForceSegEnd)
                + inertia * loadSegment.EndAcceleration.RotationToRadian() + additionalTorqueEnd;

            // The total effect is the static part plus the dynamic part.
            loadSegment.StartEffect = loadSegment.StartEffectStatic + startEffect;
            loadSegment.EndEffect = loadSegment.EndEffectStatic + endEffect;

            // Adjust effects if pause time is selected
            loadSegment = CalculatorHelper.AdjustEffectsAccordingToPauseTime(loadSegment);
        }

        /// <summary>
        /// Payload is added to the distribution-scaled Mass for gravity.
        /// </summary>
        protected override double GetGravitationalMasses ()
        {
            return Mass + Payload;
        }

        // J_drive
        protected override double GetInertiaOfMechanicsAtInput(LoadSegment loadSegment, double? motorWeight = null)
        {
            if (loadSegment == null)
                return 0;

            // Linear mass is reflected through (lead/2π)². For example, 10 kg on a 0.01 m lead
            // adds 10·(0.00159)² ≈ 2.5e-5 kg·m² to the spindle inertia.
            var j = SpindleMomentOfInertia 
                    + (((GetLinearMovingMasses() + loadSegment.AddMass * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad)) * Math.Pow((BallScrewLeadScrewPitch / (2 * Math.PI)), 2))
                    + AdditionalInertiaLoadSide + loadSegment.AddInertia * GantrySettings.LoadDistributionOfSymmetricLoad * MainSubSettings.LoadDistributionOfMovingLoad;

            return j;
        }

        protected override void CalculateEfficiency(LoadSegment segment)
        {
            // The segment's running efficiency product receives this mechanism's factor.
            segment.TotalEfficiency = segment.TotalEfficiency * Efficiency;
        }

        // [Nm]
        private double EffectiveTorqueOnSpindle(bool isRegenerative, double force)
        {
            // Regenerative flow multiplies by Efficiency and motoring divides by it.
            return isRegenerative ? TorqueOnSpindle(force) * Efficiency : TorqueOnSpindle(force) / Efficiency;
        }

        // [Nm]
        private double TorqueOnSpindle(double force)
        {
            // Since tan(PitchAngle) = lead/(π·d) and the radius is d/2, this reduces to
            // F·lead/(2π). For example, 100 N on a 0.01 m lead gives about 0.159 Nm.
            return force * BallScrewSpindleRadius * Math.Tan(PitchAngle);
        }

        // negative value means regenerative
        private bool IsRegenerativeWithoutEfficiency (double fSum, LoadSegment segment)
        {
            var signOfMovement = CalculatorHelper.GetSignOfMovement(segment);
            // The net spindle torque is the force torque plus movement-signed friction torque and
            // added torque, plus spindle inertia times start acceleration in rad/s².
            var torque = fSum * BallScrewSpindleRadius * Math.Tan(PitchAngle) + FrictionTorque * signOfMovement + segment.AddTorque * signOfMovement * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad
                                      + segment.StartAcceleration.RotationToRadian() * SpindleMomentOfInertia;

            // An end counts as regenerative when a non-zero torque opposes the movement sign. For
            // example, moving +1 with torque −0.5 gives true, and a torque of exactly 0 gives
            // false.
            return Math.Abs(torque) > 0 ? (Math.Sign(torque) != signOfMovement) : false;
        }

        protected override double GetDistancePerRotation()
        {
            return BallScrewLeadScrewPitch;
        }

        public override double GetAntiSlipAccelerationLimit()
        {
            // This mechanism reports 0 as its anti-slip acceleration limit.
            return 0d;
        }
    }
}
