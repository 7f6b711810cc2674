/*
 * Rates a line module's adjusted ratings against the power demanded on its DC link. Each demanded
 * value is converted from W to kW and compared with MaxPower or RatedPower through
 * DetermineValidationResult. These comparisons cover motoring and regenerative, peak and
 * continuous power. Percentage utilizations from UtilizationCalculator are compared against 100,
 * and SumStateCalculator merges each of those results with the matching direct comparison. If
 * either data argument is null, the result holds default-constructed dimensioning objects instead.
 */
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainServices.Common.UtilizationCalculation;
using Dimensioning = Shared.Converter.DomainModel.LineModule.Validation.DimensioningStatusPower;
using Shared.Converter.DomainServices.Interfaces.LineModule;

namespace Shared.Converter.DomainServices.LineModule.ValidationChecks;

public static class CheckPowerRequirements
{
    public static PowerRequirements Check(LineModuleAdjustedData lineModuleAdjustedData,
        PowerRequirementsOnDcLink powerRequirementsOnDcLink, IUnitConverter unitConverter)
    {
        // Only the converter is required. Null product data or null DC-link requirements are not
        // errors and skip straight to the default result.
        ArgumentNullException.ThrowIfNull(unitConverter);

        var dimensioning = new Dimensioning();
        var dimensioningResults = new DimensioningResults();

        if(powerRequirementsOnDcLink is not null && lineModuleAdjustedData is not null)
        {
            // Demanded powers arrive in W while the module's ratings are compared in kW, so every
            // demanded value passes through this conversion first.
            const UnitId requiredUnitId = UnitId.PowerW;
            const UnitId convertedUnitId = UnitId.PowerKw;

            var maxPowerKiloWatt = unitConverter.Convert(
                powerRequirementsOnDcLink.MaxPower,
                requiredUnitId,
                convertedUnitId);

            var maxPowerKiloWattRegenerative = unitConverter.Convert(
                powerRequirementsOnDcLink.RegenerativeMaxPower,
                requiredUnitId,
                convertedUnitId);

            var maxPowerStatus = DetermineValidationResult.Determine(
                maxPowerKiloWatt,
                lineModuleAdjustedData.MaxPower);

            var continuousPower = DetermineValidationResult.Determine(
                unitConverter.Convert(
                    powerRequirementsOnDcLink.ContinuousPower,
                    requiredUnitId,
                    convertedUnitId),
                lineModuleAdjustedData.RatedPower);

            // Regenerative values are passed as converted, without Math.Abs, unlike the combined
            // maximum check further down.
            var maxPowerStatusRegenerative = DetermineValidationResult.Determine(
                maxPowerKiloWattRegenerative,
                lineModuleAdjustedData.MaxPower);

            var continuousPowerRegenerative = DetermineValidationResult.Determine(
                unitConverter.Convert(
                    powerRequirementsOnDcLink.RegenerativeContinuousPower,
                    requiredUnitId,
                    convertedUnitId),
                lineModuleAdjustedData.RatedPower);

            // Takes the larger magnitude of motoring and regenerative peak but compares it with
            // RatedPower, not MaxPower. For example, 50 kW motoring and -80 kW regenerative
            // compare 80 kW against the rated power.
            var maxPowerMaximumStatus = DetermineValidationResult.Determine(
                Math.Max(maxPowerKiloWatt, Math.Abs(maxPowerKiloWattRegenerative)),
                lineModuleAdjustedData.RatedPower);

            var utilization = UtilizationCalculator.CalculatePowerUtilization(powerRequirementsOnDcLink,
                lineModuleAdjustedData.RatedPower, lineModuleAdjustedData.MaxPower);

            dimensioningResults = new DimensioningResults(utilization.ThermalUtilization, utilization.MaxUtilization);

            // A missing utilization becomes 0 through GetValueOrDefault before the comparison with
            // 100, so only the direct peak comparison can affect that side of the sum state.
            var maxPowerStatusSum = SumStateCalculator.GetSumState(maxPowerStatus,
                DetermineValidationResult.Determine(utilization.MaxUtilization.GetValueOrDefault(), 100.0));

            var continuousPowerSum = SumStateCalculator.GetSumState(continuousPower,
                DetermineValidationResult.Determine(utilization.ThermalUtilization.GetValueOrDefault(), 100.0));

            dimensioning = new Dimensioning(
                maxPowerStatus,
                maxPowerStatusRegenerative,
                continuousPower,
                continuousPowerRegenerative,
                maxPowerStatusSum,
                continuousPowerSum,
                maxPowerMaximumStatus);
        }

        return new PowerRequirements(dimensioningResults, dimensioning);
    }
}
