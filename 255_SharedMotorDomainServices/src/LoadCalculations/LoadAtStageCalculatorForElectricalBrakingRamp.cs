/*
 * Converts an electrical braking ramp (braking torque, load speed and deceleration) between
 * drive-train stages: adding tension torque at the gearbox output, passing it backwards through a
 * transmission link in regenerative mode, and adding motor inertia and tension at the motor. Null
 * ramp or link arguments throw ArgumentNullException, and each method returns a new ramp, except
 * the tension method when there is no tension.
 */
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Siemens.Sizer.Significance;
using System;
using Shared.Common.DomainModel.Commons.Enums;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadCalculations
{
   public static class LoadAtStageCalculatorForElectricalBrakingRamp
   {
      /// <summary>
      /// This method is used to include the tension torque accelerating the motor.
      /// </summary>
      /// <param name="electricalBrakingRampOnGearBoxOutput">the electrical braking ramp on gearbox output.</param> 
      /// <param name="transmissionLink">the link between the load stage selected by the user and the motor stage.</param>
      /// <param name="tensionTorqueMotor">the tension torque</param>
      /// <returns>the electrical braking ramp on gearbox output with tension.</returns>
      /// <exception cref="System.InvalidOperationException">thrown if the efficiency of the transmission link is zero</exception>
      public static IElectricalBrakingRamp CalculateBrakingRampWithTensionOnGearboxOutput(IElectricalBrakingRamp electricalBrakingRampOnGearBoxOutput, ITransmissionLink transmissionLink, double? tensionTorqueMotor)
      {
         ArgumentNullException.ThrowIfNull(electricalBrakingRampOnGearBoxOutput, nameof(electricalBrakingRampOnGearBoxOutput));
         ArgumentNullException.ThrowIfNull(transmissionLink, nameof(transmissionLink));

         // Absent tension, or tension equal to zero within the Compare.Double tolerance, returns
         // the same ramp instance.
         if (!tensionTorqueMotor.HasValue || Compare.Double.IsEqual(tensionTorqueMotor.Value, 0))
         {
            return electricalBrakingRampOnGearBoxOutput;
         }
         // Efficiency is looked up at the ramp's load speed, because the gearbox link's eta
         // provider can depend on speed.
         var gearboxEta = transmissionLink.GetEfficiency(electricalBrakingRampOnGearBoxOutput.LoadSpeed);
         if (Compare.Double.IsEqual(gearboxEta, 0))
         {
            throw new InvalidOperationException("gearboxEta: Division by zero");
         }
         // Example: tension 2, ratio 10 and efficiency 0.8 give 2 × 10 / 0.8 = 25 added to
         // BrakingLoad, while speed and deceleration stay unchanged.
         var motorTensionTorque = (tensionTorqueMotor.Value * transmissionLink.Ratio) / gearboxEta;
         return new ElectricalBrakingRamp(electricalBrakingRampOnGearBoxOutput.BrakingLoad + motorTensionTorque, electricalBrakingRampOnGearBoxOutput.LoadSpeed,
            electricalBrakingRampOnGearBoxOutput.Deceleration);
      }

      public static IElectricalBrakingRamp CalculateElectricalBrakingRampOnGearboxInput(IElectricalBrakingRamp electricalBrakingRampOnGearBoxOutput, ITransmissionLink transmissionLink)
      {
         ArgumentNullException.ThrowIfNull(electricalBrakingRampOnGearBoxOutput, nameof(electricalBrakingRampOnGearBoxOutput));
         ArgumentNullException.ThrowIfNull(transmissionLink, nameof(transmissionLink));

         // Regenerative mode makes the link compute the input-side torque, speed and acceleration
         // for braking, and the result is built from these three values.
         var valuesOnGearboxInput = transmissionLink.CalculateInputForBraking(new ValuesToTransmit(electricalBrakingRampOnGearBoxOutput.LoadSpeed, electricalBrakingRampOnGearBoxOutput.BrakingLoad, electricalBrakingRampOnGearBoxOutput.Deceleration, OperationMode.Regenerative));

         return new ElectricalBrakingRamp(valuesOnGearboxInput.Torque, valuesOnGearboxInput.Speed, valuesOnGearboxInput.Acceleration);
      }

      public static IElectricalBrakingRamp CalculateElectricalBrakingRampOnAdapterInput(IElectricalBrakingRamp electricalBrakingRampOnAdapterOutput, ITransmissionLink transmissionLink)
      {
         ArgumentNullException.ThrowIfNull(electricalBrakingRampOnAdapterOutput, nameof(electricalBrakingRampOnAdapterOutput));
         ArgumentNullException.ThrowIfNull(transmissionLink, nameof(transmissionLink));

         // This is the same computation as for a gearbox input, and the values returned are those
         // on the adapter's input side.
         var valuesOnAdapterOutput = transmissionLink.CalculateInputForBraking(new ValuesToTransmit(electricalBrakingRampOnAdapterOutput.LoadSpeed, electricalBrakingRampOnAdapterOutput.BrakingLoad, electricalBrakingRampOnAdapterOutput.Deceleration, OperationMode.Regenerative));

         return new ElectricalBrakingRamp(valuesOnAdapterOutput.Torque, valuesOnAdapterOutput.Speed, valuesOnAdapterOutput.Acceleration);
      }

      public static IElectricalBrakingRamp CalculateElectricalBrakingRampOnMotor(IElectricalBrakingRamp electricalBrakingRampOnGearBoxInput, SZDouble motorInertiaForStages, double tensionTorque)
      {
         ArgumentNullException.ThrowIfNull(electricalBrakingRampOnGearBoxInput, nameof(electricalBrakingRampOnGearBoxInput));

         // Inertia torque for the deceleration is added to the braking load first, then the
         // tension torque is added as given; unlike the gearbox output method, zero tension still
         // yields a new ramp.
         var brakingLoadWithMotorInertia = CommonLoadCalculations.AddMomentOfInertia(electricalBrakingRampOnGearBoxInput.BrakingLoad, electricalBrakingRampOnGearBoxInput.Deceleration, motorInertiaForStages.Value) + tensionTorque;
         return new ElectricalBrakingRamp(brakingLoadWithMotorInertia, electricalBrakingRampOnGearBoxInput.LoadSpeed, electricalBrakingRampOnGearBoxInput.Deceleration);
      }
   }
}
