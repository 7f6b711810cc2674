/*
 * Models one drive-train stage that converts speed, acceleration and torque across a gear ratio,
 * an efficiency and a load-side inertia. CalculateInput goes from the load side to the motor side:
 * speed times Ratio, torque divided by Ratio, then efficiency, then the inertia term added.
 * CalculateOutput undoes those steps in reverse order. The efficiency direction comes from the
 * sign of torque times speed, or from the incoming operation mode when that product is zero.
 * TransmissionLinkGearbox replaces the constant efficiency with a speed-dependent one from a
 * provider.
 */
#nullable enable
using System;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Shared.Motor.DomainServices.LoadCalculations;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.Transmission
{
    public class TransmissionLink : ITransmissionLink
    {
        public TransmissionLink(int stage, double transmissionRatio, double inertia, double efficiency)
        {
            Stage = stage;
            Ratio = transmissionRatio;
            Inertia = inertia;
            NominalEta = efficiency;
        }

        public int Stage { get; }

        /// <summary>
        /// Übersetzungsverhältnis i
        /// </summary>
        public double Ratio { get; }

        /// <summary>
        /// Trägheitsmoment JG im lastseitigen Koordinatensystem für ein Übersetzungsverhältnis i gleich 1
        /// </summary>
        public double Inertia { get; }

        /// <summary>
        /// Nominaler Wirkungsgrad &eta;G gemäß Katalog
        /// </summary>
        public virtual double NominalEta { get; }

        /// <summary>
        /// Calculates output values depending on input values (straight order, from left to right)
        /// </summary>
        public ValuesToTransmit CalculateOutput(ValuesToTransmit input, bool isPause, bool applyFriction)
        {
            ArgumentNullException.ThrowIfNull(input);
            // Speed and acceleration shrink by Ratio toward the output; with Ratio 5, an input
            // speed of 1000 gives 200.
            var speed = input.Speed / Ratio;
            var acceleration = input.Acceleration / Ratio;
            // Efficiency is taken at the output-side speed, as CalculateInput does with
            // output.Speed.
            var eta = GetEfficiency(speed);
            // Torque is worked on the input side: inertia is removed with the input acceleration
            // before the ratio and efficiency are undone. Ignoring inertia, input torque 10 with
            // Ratio 5 and eta 0.9 while motoring becomes 10 × 5 × 0.9 = 45.
            var torque = ApplyTransmissionValues2TorqueReverse(
                input.Torque, input.Speed, input.Acceleration, eta, 
                isPause, applyFriction, input.OperationMode);
            return new ValuesToTransmit(speed, torque.Torque, acceleration, torque.OperationMode);
        }

        /// <summary>
        /// Calculates input values depending on output values (reverse order, from right to left)
        /// </summary>
        public ValuesToTransmit CalculateInput(ValuesToTransmit output, bool isPause, bool applyFriction)
        {
            ArgumentNullException.ThrowIfNull(output);
            var speed = output.Speed * Ratio;
            var acceleration = output.Acceleration * Ratio;
            var eta = GetEfficiency(output.Speed);
            // Inverse of CalculateOutput: output torque 45 with Ratio 5 and eta 0.9 while motoring
            // gives 45 / 5 / 0.9 = 10 before inertia, which uses the input-side acceleration.
            var torque = ApplyTransmissionValues2Torque(
                output.Torque, speed, acceleration, eta, 
                isPause, applyFriction, output.OperationMode);
            return new ValuesToTransmit(speed, torque.Torque, acceleration, torque.OperationMode);
        }

        /// <summary>
        /// Calculates output values for braking ramp depending on input values (straight order, from left to right)
        /// </summary>
        public ValuesToTransmit CalculateOutputForBraking(ValuesToTransmit input)
        {
            ArgumentNullException.ThrowIfNull(input);
            var speed = input.Speed / Ratio;
            var acceleration = input.Acceleration / Ratio;
            var eta = GetEfficiency(speed);
            double torque;
            // A positive input speed-torque product takes the braking-ramp formula with the
            // absolute acceleration. Otherwise the ordinary reverse path runs with pause and
            // friction off and Regenerative as the fallback for a zero product.
            if (Compare.Double.IsGreater(
                    (input.Speed * input.Torque), 
                    0))
            {
                torque = ApplyTransmissionValues2TorqueForBrakingRampReverse(
                    input.Torque,
                    Math.Abs(input.Acceleration),
                    eta);
            }
            else
            {
                torque =ApplyTransmissionValues2TorqueReverse(
                    input.Torque, input.Speed, input.Acceleration, eta, 
                    false, false, OperationMode.Regenerative)
                    .Torque;
            }
           
            // The returned mode is Regenerative whichever branch ran.
            return new ValuesToTransmit(speed, torque, acceleration, OperationMode.Regenerative);
        }

        /// <summary>
        /// Calculates input values for braking ramp depending on output values (reverse order, from right to left)
        /// </summary>
        public ValuesToTransmit CalculateInputForBraking(ValuesToTransmit output)
        {
            ArgumentNullException.ThrowIfNull(output);
            var speed = output.Speed * Ratio;
            var acceleration = output.Acceleration * Ratio;
            // The ramp formula works on magnitudes and the sign is reapplied afterwards; Math.Sign
            // gives 0 for zero torque, so a zero output torque yields zero input torque even when
            // the inertia term is non-zero.
            var signTorque = Math.Sign(output.Torque);
            double torque = ApplyTransmissionValues2TorqueForBrakingRamp(
                    Math.Abs(output.Torque), 
                    Math.Abs(acceleration), 
                    GetEfficiency(output.Speed));
            torque *= signTorque;

            return new ValuesToTransmit(speed, torque, acceleration, OperationMode.Regenerative);
        }

        /// <summary>
        /// The base link ignores the speed and returns the constant NominalEta; the gearbox
        /// subclass overrides this.
        /// </summary>
        public virtual double GetEfficiency(double outputSpeed)
        {
            return NominalEta;
        }

        /// <summary>
        /// Divides by Ratio and applies efficiency, then adds the inertia term only when the
        /// efficiency helper returns true. A zero speed-torque product with a mode other than
        /// Motoring or Regenerative leaves torque / Ratio with no inertia. The mode is then
        /// recomputed from the final torque.
        /// </summary>
        internal (double Torque, OperationMode OperationMode) ApplyTransmissionValues2Torque(double torque, double speed, double acceleration, double eta, bool isPause, bool applyFriction, OperationMode operationModeInSection)
        {
            var torqueWithTransmissionRatio = ApplyTransmissionRatioToTorque(torque);
            var torqueTotal = torqueWithTransmissionRatio;
            if (ApplyTransmissionEtaToTorque(speed, torqueWithTransmissionRatio, eta, isPause, applyFriction, operationModeInSection, out var torqueWithEta))
            {
                torqueTotal = CommonLoadCalculations.AddMomentOfInertia(torqueWithEta, acceleration, Inertia);
            }

            var operationModeCalculated = CommonLoadCalculations.DetermineOperationMode(speed, torqueTotal, isPause, operationModeInSection);

            return (torqueTotal, operationModeCalculated);
        }

        /// <summary>
        /// Reverse order of ApplyTransmissionValues2Torque: inertia is removed first and
        /// unconditionally, then torque is multiplied by Ratio, then the reverse efficiency is
        /// applied if a direction is found.
        /// </summary>
        internal (double Torque, OperationMode OperationMode) ApplyTransmissionValues2TorqueReverse(double torque, double speed, double acceleration, double eta, bool isPause, bool applyFriction, OperationMode operationModeInSection)
        {
            var torqueWithInertiaRemoved = CommonLoadCalculations.RemoveMomentOfInertia(torque, acceleration, Inertia);

            var torqueWithTransmissionRatio = ApplyTransmissionRatioToTorqueReverse(torqueWithInertiaRemoved);
            var torqueTotal = torqueWithTransmissionRatio;
            if (ApplyTransmissionEtaToTorqueReverse(speed, torqueWithTransmissionRatio, eta, isPause, applyFriction, operationModeInSection, out var torqueWithEta))
            {
                torqueTotal = torqueWithEta;
            }

            var operationModeCalculated = CommonLoadCalculations.DetermineOperationMode(speed, torqueTotal, isPause, operationModeInSection);

            return (torqueTotal, operationModeCalculated);
        }

        internal double ApplyTransmissionRatioToTorque(double torque)
        {
            // Throws instead of dividing torque by a zero Ratio; the reverse method multiplies and
            // has no such check.
            if (Compare.Double.IsEqual(Ratio, 0))
            {
                throw new ArgumentOutOfRangeException(nameof(Ratio), "Division by zero");
            }

            return torque / Ratio;
        }

        internal double ApplyTransmissionRatioToTorqueReverse(double torque)
        {
            return torque * Ratio;
        }

        /// <summary>
        /// Returns true when a direction was decided. During a pause, torque passes through
        /// unchanged unless applyFriction is set, when it is treated as motoring; either way it
        /// returns true. Otherwise a negative torque-speed product means regenerative (torque ×
        /// eta), a positive one motoring (torque / eta), and zero falls back on the incoming mode.
        /// </summary>
        private static bool ApplyTransmissionEtaToTorque(double speed, double torque, double eta, bool isPause, bool applyFriction, OperationMode operationModeInSection, out double torqueWithEta)
        {
            torqueWithEta = torque;
            if (isPause)
            {
                if (applyFriction)
                {
                    torqueWithEta = ApplyTransmissionEtaToTorqueAsMotoring(torque, eta);
                }
            }
            else if (Compare.Double.IsLower(torque * speed, 0))
            {
                torqueWithEta = ApplyTransmissionEtaToTorqueAsRegenerative(torque, eta);
            }
            else  if (Compare.Double.IsGreater(torque * speed, 0))
            {
                torqueWithEta = ApplyTransmissionEtaToTorqueAsMotoring(torque, eta);
            }
            else if (operationModeInSection == OperationMode.Motoring)
            {
                torqueWithEta = ApplyTransmissionEtaToTorqueAsMotoring(torque, eta);
            }
            else if (operationModeInSection == OperationMode.Regenerative)
            {
                torqueWithEta = ApplyTransmissionEtaToTorqueAsRegenerative(torque, eta);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every case picks the opposite formula to ApplyTransmissionEtaToTorque, so where the
        /// forward side divides by eta this side multiplies, and a forward and reverse pass cancel.
        /// </summary>
        private static bool ApplyTransmissionEtaToTorqueReverse(double speed, double torque, double eta, bool isPause, bool applyFriction, OperationMode operationModeInSection, out double torqueWithEta)
        {
            torqueWithEta = torque;
            if (isPause)
            {
                if (applyFriction)
                {
                    torqueWithEta = ApplyTransmissionEtaToTorqueAsRegenerative(torque, eta);
                }
            }
            else if (Compare.Double.IsLower(torque * speed, 0))
            {
                torqueWithEta = ApplyTransmissionEtaToTorqueAsMotoring(torque, eta);
            }
            else if (Compare.Double.IsGreater(torque * speed, 0))
            {
                torqueWithEta = ApplyTransmissionEtaToTorqueAsRegenerative(torque, eta);
            }
            else if (operationModeInSection == OperationMode.Motoring)
            {
                torqueWithEta = ApplyTransmissionEtaToTorqueAsRegenerative(torque, eta);
            }
            else if (operationModeInSection == OperationMode.Regenerative)
            {
                torqueWithEta = ApplyTransmissionEtaToTorqueAsMotoring(torque, eta);
            }
            else
            {
                return false;
            }
            return true;
        }

        internal static double ApplyTransmissionEtaToTorqueAsMotoring(double torque, double eta)
        {
            // Motoring divides by eta and so rejects zero; the regenerative form multiplies and
            // accepts any eta.
            if (Compare.Double.IsEqual(eta, 0))
            {
                throw new ArgumentOutOfRangeException(nameof(eta), "Division by zero will be caused.");
            }

            return torque / eta;
        }

        internal static double ApplyTransmissionEtaToTorqueAsRegenerative(double torque, double eta)
        {
            return torque * eta;
        }

        /// <summary>
        /// Braking ramp toward the motor: torque / Ratio × eta, then the inertia term for the given
        /// acceleration, whatever the signs.
        /// </summary>
        internal double ApplyTransmissionValues2TorqueForBrakingRamp(double torque, double acceleration, double eta)
        {
            return CommonLoadCalculations.AddMomentOfInertia(
                ApplyTransmissionEtaToTorqueAsRegenerative(
                    ApplyTransmissionRatioToTorque(torque), 
                    eta), 
                acceleration,
                Inertia);
        }

        /// <summary>
        /// Exact reverse of the forward ramp: remove inertia, divide by eta, multiply by Ratio.
        /// </summary>
        internal double ApplyTransmissionValues2TorqueForBrakingRampReverse(double torque, double acceleration, double eta)
        {
            var torqueWithInertiaRemoved = CommonLoadCalculations.RemoveMomentOfInertia(torque, acceleration, Inertia);
            torqueWithInertiaRemoved = ApplyTransmissionEtaToTorqueAsMotoring(torqueWithInertiaRemoved, eta);
            return ApplyTransmissionRatioToTorqueReverse(torqueWithInertiaRemoved);
        }

        /// <summary>
        /// Reads NominalEta through the virtual property.
        /// </summary>
        public virtual ITransmissionLink Clone()
        {
            return new TransmissionLink(Stage, Ratio, Inertia, NominalEta);
        }
    }

    /// <summary>
    /// The constant 1 passed to the base is never seen through NominalEta, because this class
    /// overrides that property.
    /// </summary>
    public class TransmissionLinkGearbox : TransmissionLink
    {
        public TransmissionLinkGearbox(int stage, double transmissionRatio, double inertia, IGearBoxEtaProvider etaProvider)
            : base(stage, transmissionRatio, inertia, 1)
        {
            EtaProvider = etaProvider;
        }

        private IGearBoxEtaProvider EtaProvider { get; }

        /// <summary>
        /// Reads the provider's nominal value on every access rather than storing it.
        /// </summary>
        public override double NominalEta { get { return EtaProvider.NominalEta.Value; } }

        public override double GetEfficiency(double outputSpeed)
        {
            return EtaProvider.CalculateEta(outputSpeed);
        }

        /// <summary>
        /// The copy shares this link's EtaProvider instance.
        /// </summary>
        public override ITransmissionLink Clone()
        {
            return new TransmissionLinkGearbox(Stage, Ratio, Inertia, EtaProvider);
        }
    }
}
