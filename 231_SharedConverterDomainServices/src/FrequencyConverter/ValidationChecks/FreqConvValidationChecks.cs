/*
 * Validates a frequency converter selection and reports each check as ValidationResult values
 * inside dimensioning status objects. Constraint checking combines an injected motor–converter
 * combination check with a reluctance-support check. The braking checks compare precomputed
 * braking results against chopper or resistor ratings, and a separate method decides whether a
 * motor reactor warning is raised. The methods share no state beyond the injected checker, so they
 * can be called in any order. Irrelevant marks a check that does not apply, such as one with
 * missing input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.DomainServices.FrequencyConverter.ValidationChecks
{
    public class FreqConvValidationChecks(IMotorConverterCombinationChecks motorConverterCombinationChecks) 
        : Shared.Converter.DomainServices.Interfaces.FrequencyConverter.IFreqConvValidationChecks
    {
         private readonly IMotorConverterCombinationChecks _motorConverterCombinationChecks = motorConverterCombinationChecks;

         public FreqConvDimensioningStatusConstraints CheckConstraints(
            FreqConvProductData frequencyConverter, 
            MotorDataForFreqConvDimensioning motorData, 
            List<MotorFreqConvCombinationData> combinations, 
            List<MotorConverterConfCombination> configurationCombinationConstraints, 
            bool is4ReluctanceSystem,
            bool isAlienMotor)
        {
            // Without a converter, neither the basic status nor the constraints apply, so both
            // parts are Irrelevant and the combination checker is never called.
            if (frequencyConverter == null)
                return new FreqConvDimensioningStatusConstraints(ValidationResult.Irrelevant, ValidationResult.Irrelevant);
            
            var motorConverterComboValidation = _motorConverterCombinationChecks
                .CheckMotorConverterCombination(
                    frequencyConverter.GeneralData.OrderNumber, 
                    frequencyConverter.GeneralData.SeriesId, 
                    frequencyConverter.ElectricalData.RatedPower, 
                    frequencyConverter.GeneralData.FrameSize, 
                    motorData, 
                    configurationCombinationConstraints, 
                    isAlienMotor
                    );
            // Both check results are computed before they are merged, so neither check
            // short-circuits the other.
            var reluctanceSystemValidation = CheckReluctanceSupport(frequencyConverter, is4ReluctanceSystem);

            var resultConstraints = new[]
            {
                motorConverterComboValidation,
                reluctanceSystemValidation
            };
            // The first part is always Ok once a converter exists; the second part merges both
            // check results via GetSumState.
            return new FreqConvDimensioningStatusConstraints(ValidationResult.Ok, resultConstraints.GetSumState());
        }

        public ValidationResult CheckReluctanceSupport(FreqConvProductData frequencyConverter, bool is4ReluctanceSystem)
        {
            // The check only applies when a reluctance system is requested and a converter is
            // present; in every other case it returns Irrelevant.
            if (is4ReluctanceSystem && frequencyConverter is not null)
            {
                // A missing PortfolioData counts as no reluctance support, because null != true,
                // and yields Error.
                if (frequencyConverter.PortfolioData?.IsReluctanceSystem != true)
                    return ValidationResult.Error;
                return ValidationResult.Ok;
            }
            return ValidationResult.Irrelevant; 
        }
         public FreqConvDimensioningStatusBrakingResistor CheckBrakingResistorRequirements(
            FreqConvBrakingResistorDimensioningResults results, 
            BrakingResistorData brakingResistorData, 
            BrakingChopperData brakingChopperData, 
            RegenerativeEnergyData regenerativeResults, 
            BrakingResistorValidationType brakingResistorValidationType,
            bool customSolutionSelected)
         {
            // && binds tighter than ||, so all of these must be present: the data for the chosen
            // solution (chopper data for a custom solution, resistor data otherwise), the results,
            // and a regenerative result that requires dissipation. If any is missing, only the
            // passed validation type is reported, with Irrelevant.
            if (customSolutionSelected && brakingChopperData == null ||
                !customSolutionSelected && brakingResistorData == null ||
                results == null ||
                regenerativeResults == null ||
                !regenerativeResults.IsEnergyDissipation
                )
                return new FreqConvDimensioningStatusBrakingResistor(ValidationResult.Irrelevant, brakingResistorValidationType);
            
            // Peak demand is the larger of load and electrical-brake braking power, with a missing
            // value taken as 0, divided by 1000 before comparison. For example, 12000 and 8000
            // give 12, which exceeds a peak rating of 10 and yields Error.
            var maxBrakingPowerMax = Math.Max(results.MaximumBrakingPowerFromLoad ?? 0.0, results.MaximumBrakingPowerFromElectricalBrake ?? 0.0);
            maxBrakingPowerMax = maxBrakingPowerMax / 1000;

            // These defaults stay Irrelevant if neither branch below runs, for example when the
            // resistor path is selected but only chopper data was supplied.
            ValidationResult meanBrakingPower = ValidationResult.Irrelevant;
            ValidationResult peakBrakingPower = ValidationResult.Irrelevant;
            ValidationResult utilization = ValidationResult.Irrelevant;

            if (brakingResistorValidationType == BrakingResistorValidationType.BrakingChopper && brakingChopperData is not null)
            {
                 // A missing mean braking power counts as Ok; only a known value that exceeds the
                 // chopper's rated braking power after division by 1000 is an Error.
                 meanBrakingPower = results.MeanBrakingPower.HasValue && results.MeanBrakingPower.Value / 1000 > brakingChopperData.BrakingPowerRated.Value
                    ? ValidationResult.Error
                    : ValidationResult.Ok;
                peakBrakingPower = maxBrakingPowerMax > brakingChopperData.BrakingPowerMax.Value
                    ? ValidationResult.Error
                    : ValidationResult.Ok;
                // The chopper path has no utilization check, so utilization stays Irrelevant.
                utilization = ValidationResult.Irrelevant;
            }
            else if (brakingResistorData is not null)
            {
                meanBrakingPower = results.MeanBrakingPower.HasValue && results.MeanBrakingPower.Value / 1000 > brakingResistorData.ContinuousPower.Value
                    ? ValidationResult.Error
                    : ValidationResult.Ok;
                peakBrakingPower = maxBrakingPowerMax > brakingResistorData.PeakPower.Value
                    ? ValidationResult.Error
                    : ValidationResult.Ok;
                // Exactly 100 passes and only a value above it is an Error; a missing utilization
                // counts as Ok.
                utilization = results.Utilization.HasValue && results.Utilization.Value > 100.0
                    ? ValidationResult.Error
                    : ValidationResult.Ok;
            }

            return new FreqConvDimensioningStatusBrakingResistor(peakBrakingPower, meanBrakingPower, utilization, brakingResistorValidationType);
         }

         public FreqConvDimensioningStatusEnergyDissipation CheckEnergyDissipationRequirements(RegenerativeEnergyData results, bool isFeedBackMainSupply, bool isBrakeResistorConfigured)
         {
            // Without regenerative results nothing can be judged, so the check is Irrelevant.
            if (results == null)
                return new FreqConvDimensioningStatusEnergyDissipation(ValidationResult.Irrelevant);

            // The result is Error only when energy must be dissipated and there is neither
            // feedback to the mains supply nor a configured brake resistor. Either one of those
            // two is enough for Ok.
            return new FreqConvDimensioningStatusEnergyDissipation(results.IsEnergyDissipation && !isFeedBackMainSupply && !isBrakeResistorConfigured ? ValidationResult.Error : ValidationResult.Ok);
         }
        
        public bool CheckMotorReactorNecessityWarning(TypeOfConstruction typeOfConstruction, int? outputReactorOrFilterType, bool isGroupDrive)
        {
            // The pattern or-combination binds inside is, so this reads isGroupDrive && (type is
            // MultiMotor, MultiAxis or VariablePole); any other case needs no warning.
            if (!(isGroupDrive && typeOfConstruction is TypeOfConstruction.MultiMotor or TypeOfConstruction.MultiAxis or TypeOfConstruction.VariablePole))
                return false;
            // Types 1, 2 and 6 suppress the warning, while null or any other value falls through
            // to true.
            if (outputReactorOrFilterType is 1 or 2 or 6)
                return false;

            return true;
        }
    }
}
