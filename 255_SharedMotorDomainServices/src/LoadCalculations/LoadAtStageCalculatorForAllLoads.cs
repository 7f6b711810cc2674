/*
 * Moves a bundle of loads (a load cycle with segments, load characteristics and an electrical
 * braking ramp, plus inertias, accumulated ratio and tension torque) from one drive-train stage to
 * the next: adding tension at the gearbox output, through a gearbox, adapter or general
 * transmission link, and onto the motor. Each method hands the parts that are present to the
 * per-part calculators and leaves absent parts null. It then builds a new AllLoadsAtStage with a
 * cloned TransmissionChain, and every method except the tension one appends the link it used.
 * GearboxRatio and ExternalInertia are reflected through each transmission input and later
 * consumed by CalculateLoadsOnMotor.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Shared.Motor.DomainServices.Transmission;
using Siemens.Sizer.Significance;
using System;

namespace Shared.Motor.DomainServices.LoadCalculations
{
   public static class LoadAtStageCalculatorForAllLoads
   {
      /// <summary>
      /// This method is used to compute all loads at gearbox output including the tension torque.
      /// The tension torque is added to the load cycle and to the electrical braking ramp.
      /// </summary>
      public static AllLoadsAtStage CalculateLoadsWithTensionAtGearboxOutput(AllLoadsAtStage loadOnGearboxOutput, GearBoxProductData gearboxData)
      {
         // A null bundle yields null in every method here, so results can be chained without
         // intermediate checks.
         if (loadOnGearboxOutput == null)
         {
            return null;
         }

         // Without gearbox data the same instance comes back, not a copy, and no tension is
         // applied.
         if (gearboxData == null)
         {
            return loadOnGearboxOutput;
         }

         // The link here only supplies ratio and efficiency for converting the tension torque, so
         // the thermal efficiency model is always off.
         var link = CreateGearboxTransmissionLink(gearboxData, false);

         ILoadCycleAtStage loadCycle = null;

         // A load cycle without segments is not carried over, and the result then has no load
         // cycle.
         if (loadOnGearboxOutput.HasLoadCycleWithSegments())
         {
            loadCycle = LoadAtStageCalculatorForLoadCycle.CalculateLoadWithTensionAtGearboxOutput(loadOnGearboxOutput.LoadCycleAtStage, link, loadOnGearboxOutput.TensionTorqueMotor);
         }

         IElectricalBrakingRamp electricalBrakingRamp = null;
         // Only the load cycle and braking ramp receive tension, and no link is appended to the
         // cloned chain because the stage stays at the gearbox output.
         if (loadOnGearboxOutput.ElectricalBrakingRamp != null)
         {
            electricalBrakingRamp = LoadAtStageCalculatorForElectricalBrakingRamp.CalculateBrakingRampWithTensionOnGearboxOutput(loadOnGearboxOutput.ElectricalBrakingRamp, link, loadOnGearboxOutput.TensionTorqueMotor);
         }

         // Load characteristics pass through without tension, and the input's GearboxRatio is
         // carried forward as in the other stages.
         return new AllLoadsAtStage(loadOnGearboxOutput.LoadCharacteristics, loadCycle, electricalBrakingRamp, null, loadOnGearboxOutput.LoadInertia, loadOnGearboxOutput.ExternalInertia, loadOnGearboxOutput.InternalInertia, loadOnGearboxOutput.GearboxRatio, loadOnGearboxOutput.TensionTorqueMotor)
         { TransmissionChain = loadOnGearboxOutput.TransmissionChain?.Clone() };
      }

      /// <summary>
      /// Builds the gearbox link and delegates to CalculateLoadsOnTransmissionInput; null gearbox
      /// data returns the input instance, so ratio, inertia and chain stay unchanged.
      /// </summary>
      public static AllLoadsAtStage CalculateLoadsOnGearboxInput(AllLoadsAtStage loadOnGearboxOutput, GearBoxProductData gearboxData, bool useThermalModel)
      {
         if (loadOnGearboxOutput == null)
         {
            return null;
         }

         if (gearboxData == null)
         {
            return loadOnGearboxOutput;
         }

         var link = CreateGearboxTransmissionLink(gearboxData, useThermalModel);

         return CalculateLoadsOnTransmissionInput(loadOnGearboxOutput, link);
      }

      /// <summary>
      /// Instantiates a representation of a gearbox for mechanical calculations based on the given gearbox data.
      /// </summary>
      /// <param name="gearboxData">The gearbox data to use for parameterization.</param>
      /// <param name="useThermalModel">Indicating whether a thermal efficiency model should be considered.</param>
      /// <returns>A representation of a gearbox for mechanical calculations.</returns>
      private static TransmissionLinkGearbox CreateGearboxTransmissionLink(GearBoxProductData gearboxData, bool useThermalModel)
      {
         // Efficiency is provided per speed by this calculator, built from type, ratio, nominal
         // eta and worm data, with the thermal model switched by the caller.
         IGearBoxEtaProvider gearboxEtaProvider = new GearBoxEtaCalculation(
            gearboxData.GeneralData.TypeId,
            gearboxData.MechanicalData.Ratio,
            gearboxData.MechanicalData.Eta,
            gearboxData.WormEtaData,
            useThermalModel);

         return new TransmissionLinkGearbox(
            4,
            gearboxData.MechanicalData.Ratio,
            gearboxData.MechanicalData.Inertia.Value,
            gearboxEtaProvider);
      }

      /// <summary>
      /// Transforms through an adapter link whose second argument is 1 and whose inertia and
      /// efficiency come from the given values.
      /// </summary>
      public static AllLoadsAtStage CalculateLoadsOnAdapterInput(AllLoadsAtStage loadsOnAdapterOutput, SZDouble adapterInertia, SZDouble adapterEta)
      {
         if (loadsOnAdapterOutput == null)
         {
            return null;
         }

         var link = new TransmissionLink(3, 1, adapterInertia.Value, adapterEta.Value);

         ILoadCycleAtStage loadCycle = null;
         Shared.Motor.DomainModel.LoadData.ILoadCharacteristics loadCharacteristics = null;
         IElectricalBrakingRamp electricalBrakingRamp = null;

         if (loadsOnAdapterOutput.HasLoadCycleWithSegments())
         {
            loadCycle = LoadAtStageCalculatorForLoadCycle.CalculateLoadOnAdapterInput(loadsOnAdapterOutput.LoadCycleAtStage, link);
         }

         if (loadsOnAdapterOutput.LoadCharacteristics !=null)
         {
            loadCharacteristics = LoadAtStageCalculatorForLoadCharacteristics.CalculateLoadCharacteristicsOnAdapterInput(loadsOnAdapterOutput.LoadCharacteristics, link);
         }

         if (loadsOnAdapterOutput.ElectricalBrakingRamp != null)
         {
            electricalBrakingRamp = LoadAtStageCalculatorForElectricalBrakingRamp.CalculateElectricalBrakingRampOnAdapterInput(loadsOnAdapterOutput.ElectricalBrakingRamp, link);
         }

         // Adapter inertia is added directly, without division by a ratio: external 0.5 plus
         // adapter 0.02 gives 0.52, while GearboxRatio is carried unchanged.
         var externalInertia = loadsOnAdapterOutput.ExternalInertia + adapterInertia.Value;
         var result = new AllLoadsAtStage(loadCharacteristics, loadCycle, electricalBrakingRamp, null, loadsOnAdapterOutput.LoadInertia, externalInertia, loadsOnAdapterOutput.InternalInertia, loadsOnAdapterOutput.GearboxRatio, loadsOnAdapterOutput.TensionTorqueMotor)
         { TransmissionChain = loadsOnAdapterOutput.TransmissionChain?.Clone() };

         // The link is appended to the result's own clone, so the input's chain is never modified.
         result.TransmissionChain?.AddLink(link);

         return result;
      }

      /// <summary>
      /// Takes the bundle at the motor shaft and adds the motor's own inertia and the tension
      /// torque; reducePause additionally produces a load cycle with shortened pauses.
      /// </summary>
      public static AllLoadsAtStage CalculateLoadsOnMotor(AllLoadsAtStage loadOnMotorOutput, SZDouble motorInertia, bool reducePause)
      {
         if (loadOnMotorOutput == null)
         {
            return null;
         }

         ILoadCycleAtStage motorLoadCycle = null;
         ILoadCycleAtStage motorLoadCycleWithReducedPause = null;
         Shared.Motor.DomainModel.LoadData.ILoadCharacteristics loadCharacteristics = null;
         IElectricalBrakingRamp electricalBrakingRamp = null;

         // Subtracts the load inertia reflected through the accumulated ratio squared: external
         // 0.2, load inertia 10 and ratio 10 give 0.2 − 10/100 = 0.1.
         var remainingExternalInertia = loadOnMotorOutput.ExternalInertia - loadOnMotorOutput.LoadInertia / Math.Pow(loadOnMotorOutput.GearboxRatio, 2);
         // The resulting stage inertia is used for the load cycle and braking ramp, stored as the
         // result's InternalInertia and used as the motor link's inertia.
         var motorInertiaForStages = CommonLoadCalculations.CalculateMotorInertiaForLoadStages((SZDouble)(loadOnMotorOutput.InternalInertia + motorInertia.Value), (SZDouble?)(remainingExternalInertia));

         if (loadOnMotorOutput.HasLoadCycleWithSegments())
         {
            // A missing tension torque is passed as zero.
            motorLoadCycle = LoadAtStageCalculatorForLoadCycle.CalculateLoadOnMotor(loadOnMotorOutput.LoadCycleAtStage, motorInertiaForStages, loadOnMotorOutput.TensionTorqueMotor ?? 0.0d);
            // Without reducePause both results refer to the same load cycle instance.
            motorLoadCycleWithReducedPause = motorLoadCycle;
            if (reducePause)
            {
               motorLoadCycleWithReducedPause = LoadAtStageCalculatorForLoadCycle.ReducePauseForLoadCycle(motorLoadCycle);
            }
         }

         if (loadOnMotorOutput.LoadCharacteristics != null)
         {
            // Load characteristics receive no inertia or tension here.
            loadCharacteristics = LoadAtStageCalculatorForLoadCharacteristics.CalculateLoadCharacteristicsOnMotor(loadOnMotorOutput.LoadCharacteristics);
         }

         if (loadOnMotorOutput.ElectricalBrakingRamp != null)
         {
            electricalBrakingRamp = LoadAtStageCalculatorForElectricalBrakingRamp.CalculateElectricalBrakingRampOnMotor(loadOnMotorOutput.ElectricalBrakingRamp, motorInertiaForStages, loadOnMotorOutput.TensionTorqueMotor ?? 0.0d);
         }

         var motorInertiaValue = motorInertiaForStages.Value;

         // ExternalInertia is stored unchanged, not as the reduced value computed above.
         var result = new AllLoadsAtStage(loadCharacteristics, motorLoadCycle, electricalBrakingRamp, motorLoadCycleWithReducedPause, loadOnMotorOutput.LoadInertia, loadOnMotorOutput.ExternalInertia, motorInertiaValue, loadOnMotorOutput.GearboxRatio, loadOnMotorOutput.TensionTorqueMotor)
         { TransmissionChain = loadOnMotorOutput.TransmissionChain?.Clone() };
         
         // The motor link uses 1 in the positions where the adapter link takes its ratio and
         // efficiency, with the stage inertia as its inertia.
         result.TransmissionChain?.AddLink(new TransmissionLink(1, 1, motorInertiaValue, 1));

         return result;
      }

      /// <summary>
      /// This method is used to calculate all loads at transmission input (gearbox input or coupling input)
      /// </summary>
      public static AllLoadsAtStage CalculateLoadsOnTransmissionInput(AllLoadsAtStage loadsOnTransmissionOutput, ITransmissionLink transmissionLink)
      {
         if (loadsOnTransmissionOutput == null)
         {
            return null;
         }

         // A null link returns the input instance itself, leaving ratio, inertia and chain as they
         // were.
         if (transmissionLink == null)
         {
            return loadsOnTransmissionOutput;
         }

         ILoadCycleAtStage loadCycle = null;
         Shared.Motor.DomainModel.LoadData.ILoadCharacteristics loadCharacteristics = null;
         IElectricalBrakingRamp electricalBrakingRamp = null;

         if (loadsOnTransmissionOutput.HasLoadCycleWithSegments())
         {
            loadCycle = LoadAtStageCalculatorForLoadCycle.CalculateLoadOnGearboxInput(loadsOnTransmissionOutput.LoadCycleAtStage, transmissionLink);
         }

         if (loadsOnTransmissionOutput.LoadCharacteristics != null)
         {
            loadCharacteristics = LoadAtStageCalculatorForLoadCharacteristics.CalculateLoadCharacteristicsOnGearboxInput(loadsOnTransmissionOutput.LoadCharacteristics, transmissionLink);
         }

         if (loadsOnTransmissionOutput.ElectricalBrakingRamp != null)
         {
            electricalBrakingRamp = LoadAtStageCalculatorForElectricalBrakingRamp.CalculateElectricalBrakingRampOnGearboxInput(loadsOnTransmissionOutput.ElectricalBrakingRamp, transmissionLink);
         }

         // External inertia is reflected through the ratio squared plus the link's own inertia:
         // 0.5 with ratio 5 and link inertia 0.01 gives 0.5/25 + 0.01 = 0.03.
         var externalInertia = (loadsOnTransmissionOutput.ExternalInertia / SZMath.Pow2(transmissionLink.Ratio)) + transmissionLink.Inertia;

         // GearboxRatio accumulates multiplicatively (1 then ratio 5 gives 5, a further link of 2
         // gives 10), and the reduced-pause cycle is not carried past this stage.
         var result = new AllLoadsAtStage(loadCharacteristics, loadCycle, electricalBrakingRamp, null, loadsOnTransmissionOutput.LoadInertia, externalInertia, loadsOnTransmissionOutput.InternalInertia, loadsOnTransmissionOutput.GearboxRatio * transmissionLink.Ratio, loadsOnTransmissionOutput.TensionTorqueMotor)
         { TransmissionChain = loadsOnTransmissionOutput.TransmissionChain?.Clone() };

         result.TransmissionChain?.AddLink(transmissionLink);

         return result;
      }
   }
}
