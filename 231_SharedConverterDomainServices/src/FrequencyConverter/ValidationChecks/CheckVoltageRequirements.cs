/*
 * Compares a converter's voltage data with a product's environmental constraints and returns four
 * results for the mains side: phases, the permanently divergent line voltage, the maximum line
 * voltage and the mains frequency. If either input is null, all four results are Irrelevant. The
 * phase and frequency checks run only for low-voltage supply systems.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Significance = Siemens.Sizer.Significance;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;

namespace Shared.Converter.DomainServices.FrequencyConverter.ValidationChecks;

public class CheckVoltageRequirements
{
    public static FreqConvDimensioningStatusMains Check(bool isLowVoltageSupplySystem, ConverterVoltageData voltageData, EnvironmentalConstraints productEnvironmentalConstraints, int? mainsFrequency)
    {
        if (voltageData == null || productEnvironmentalConstraints == null)
        {
            return new FreqConvDimensioningStatusMains(ValidationResult.Irrelevant, ValidationResult.Irrelevant,
                ValidationResult.Irrelevant, ValidationResult.Irrelevant);
        }

        // Error when the product's minimum line voltage lies above the permanently divergent
        // supply voltage. For example, a minimum of 380 against a divergent supply of 360 gives
        // Error.
        var instDivergentLineVsCheckResult =
            Significance.Compare.Double.IsGreater(productEnvironmentalConstraints.MinLineVoltage,
                voltageData.PermanentlyDivergentSupplyVoltage)
                ? ValidationResult.Error
                : ValidationResult.Ok;

        // Error when the product's maximum line voltage lies below the voltage of the chosen
        // standard supply system.
        var maxInstLineVsCheckResult =
            Significance.Compare.Double.IsLower(productEnvironmentalConstraints.MaxLineVoltage,
                voltageData.StandardSupplySystem.GetVoltageFromStandardSupplySystemEnum())
                ? ValidationResult.Error
                : ValidationResult.Ok;

        // Left Irrelevant unless the system is low voltage. The product's phase count is cast to
        // long and must equal the phase count of the standard supply system.
        ValidationResult mainPhasesCheckResult = ValidationResult.Irrelevant;
        if (isLowVoltageSupplySystem)
        {
            mainPhasesCheckResult = Significance.Compare.Long.IsEqual((long) productEnvironmentalConstraints.MainsPhases,
                voltageData.StandardSupplySystem.GetPhasesFromStandardSupplySystemEnum())
                ? ValidationResult.Ok
                : ValidationResult.Error;
        }

        ValidationResult mainFrequencyCheckResult = ValidationResult.Irrelevant;
        // Without a given mains frequency, the frequency result stays Irrelevant and the other
        // three results are returned as they stand.
        if (!mainsFrequency.HasValue)
        {
            return new FreqConvDimensioningStatusMains(mainPhasesCheckResult, instDivergentLineVsCheckResult,
                maxInstLineVsCheckResult, mainFrequencyCheckResult);
        }

        mainFrequencyCheckResult = ValidationResult.Irrelevant;
        if (isLowVoltageSupplySystem)
        {
            // For low-voltage systems, the given frequency must equal the frequency of the
            // standard supply system exactly; any other value gives Error.
            mainFrequencyCheckResult = Significance.Compare.Long.IsEqual((long) mainsFrequency,
                voltageData.StandardSupplySystem.GetFrequencyFromStandardSupplySystemEnum())
                ? ValidationResult.Ok
                : ValidationResult.Error;
        }

        return new FreqConvDimensioningStatusMains(mainPhasesCheckResult, instDivergentLineVsCheckResult,
            maxInstLineVsCheckResult, mainFrequencyCheckResult);
    }
}
