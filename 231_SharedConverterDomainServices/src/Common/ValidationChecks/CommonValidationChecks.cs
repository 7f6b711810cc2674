/*
 * Turns a converter's calculated currents, adjusted ratings, output frequencies, pulse frequency
 * and installation type into ValidationResult statuses. CheckLoadRequirements first decides
 * whether load currents exist and can be calculated. Only then does it run utilization,
 * regenerative, overload and pt checks, and it always evaluates output frequencies last. The
 * outcome is packaged into LoadRequirements together with the dimensioning and overload results.
 * CheckPulseFrequency and CheckInstallation are separate entry points. Throughout, absent data
 * usually gives Irrelevant, unusable data gives Warning, and a broken limit gives Error.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using System;
using System.Linq;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common.UtilizationCalculation;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Common.OverloadCalculation;
using Shared.Common.DomainServices.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.Converter.DomainServices.Common.ValidationChecks;

/// <summary>
/// Provides static check methods for validation purposes
/// </summary>
/// <remarks>
/// This class is intended to contain static Check methods that
/// are used by FC and SINAMICS as well.	
/// This is done for convenience and simplicity, NOT because the methods are specific
/// to FC and SINAMICS.
/// </remarks>
public static class CommonValidationChecks
{
    /// <summary>
    /// Delivers an LoadRequirements instance
    /// taking into account current dimensioning,
    /// pulse frequency and suitability check results
    /// as well as required frequencies
    /// </summary>
    /// <returns>Requirement Check Result as described in MDD-6D903</returns>
    public static LoadRequirements CheckLoadRequirements(
        bool isExtraLowVoltageSupplySystem,
        ConverterCurrentsData? converterCurrents,
        MotorCurrentsForConverterDimensioning? motorCurrents,
        SimpleLoadCurrents? simpleLoadCurrents,
        ConverterAdjustedData? adjustedData,
        Frequencies? requiredFrequencies,
        ConverterOverloadCalculator? overloadCalculator,
        ConverterPtCalculator? ptCalculator,
        bool isCalculable
    )
    {
        // These defaults hold only when the full calculation runs. Regenerative and overload start
        // at Warning, so any path that never computes them reports Warning.
        ValidationResult continuousCurrentStatus = ValidationResult.Ok;
        ValidationResult maxCurrentStatus = ValidationResult.Ok;
        ValidationResult continuousCurrentUtilizationStatus = ValidationResult.Ok;
        ValidationResult maxCurrentUtilizationStatus = ValidationResult.Ok;
        ValidationResult maxRegenerativeStatus = ValidationResult.Warning;
        ValidationResult overloadStatus = ValidationResult.Warning;
        // This stays true on every path that skips the full calculation, because only the
        // calculable branch reassigns it.
        bool isAlwaysCurrentTypeMax = true;
        bool isMissingAnyCurrentDimensioningRequirement = true;

        // An empty result is returned unless utilization is actually calculated below.
        DimensioningResults? currentDimensioningResults = new();
        var overloadResults = new DimensioningResultsOverload();


        // With no usable currents at all, every current-related status is Irrelevant. The output
        // frequency check still runs afterwards.
        if (!CurrentsAvailable(motorCurrents, simpleLoadCurrents))
        {
            continuousCurrentStatus = ValidationResult.Irrelevant;
            maxCurrentStatus = ValidationResult.Irrelevant;
            continuousCurrentUtilizationStatus = ValidationResult.Irrelevant;
            maxCurrentUtilizationStatus = ValidationResult.Irrelevant;
            maxRegenerativeStatus = ValidationResult.Irrelevant;
            overloadStatus = ValidationResult.Irrelevant;
        }
        else if (motorCurrents?.CurrentCalculationErrorOccurred == true)
        {
            // Currents were invalidated due to calculation error from motor module
            continuousCurrentStatus = ValidationResult.Warning;
            maxCurrentStatus = ValidationResult.Warning;
            continuousCurrentUtilizationStatus = ValidationResult.Warning;
            maxCurrentUtilizationStatus = ValidationResult.Warning;
            overloadStatus = ValidationResult.Warning;
        }
        else
        {
            // Calculation of load dimensioning results
            if (!isCalculable || adjustedData == null)
            {
                // The currents exist, but the converter data cannot be evaluated.
                // maxRegenerativeStatus keeps its initial Warning here and in the motor-error
                // branch above.
                continuousCurrentStatus = ValidationResult.Warning;
                maxCurrentStatus = ValidationResult.Warning;
                continuousCurrentUtilizationStatus = ValidationResult.Warning;
                maxCurrentUtilizationStatus = ValidationResult.Warning;
                overloadStatus = ValidationResult.Warning;
            }
            else
            {
                // Utilization is computed once and feeds both the statuses below and the
                // DimensioningResults.
                CurrentUtilization utilization = UtilizationCalculator.CalculateCurrentUtilization(converterCurrents,
                    adjustedData.AdjustedRatedCurrent,
                    adjustedData.AdjustedMaxCurrent,
                    adjustedData.MaxRegenerativeCurrent);

                // The ?? binds before ?:, so a null converterCurrents counts as calculable. A
                // missing thermal utilization is passed on as 0, and 100 and 120 are the limits
                // handed to DetermineValidationResult.
                continuousCurrentStatus = converterCurrents?.ContinuousCurrentCalculable ?? true
                    ? DetermineValidationResult.Determine(utilization.ThermalUtilization ?? 0, 100, 120)
                    : ValidationResult.Error;

                // The maximum current gets only one limit, 100, unlike the two-limit thermal check
                // above.
                maxCurrentStatus = converterCurrents?.MaxCurrentCalculable ?? true
                    ? DetermineValidationResult.Determine(utilization.MaxUtilization ?? 0, 100)
                    : ValidationResult.Error;

                currentDimensioningResults = new DimensioningResults(
                    utilization.ThermalUtilization,
                    utilization.MaxUtilization,
                    utilization.IsRegenerative
                );

                maxRegenerativeStatus = CalculateStatus4MaxRegenerative(converterCurrents?.MaxRegenerativeCurrent, adjustedData.MaxRegenerativeCurrent);

                // These two compare the absolute converter currents with the adjusted ratings. The
                // utilization statuses above work on utilization values instead.
                maxCurrentUtilizationStatus = GetMaxCurrentUtilization(converterCurrents, adjustedData.AdjustedMaxCurrent);
                continuousCurrentUtilizationStatus = GetContinuousCurrentUtilization(converterCurrents, adjustedData.AdjustedRatedCurrent);
                // This is true only when a maximum current exists and the adjusted rated current
                // exceeds it. For example, rated 50 with max 40 gives true, and a null max gives
                // false.
                isAlwaysCurrentTypeMax = adjustedData.AdjustedRatedCurrent > (converterCurrents?.MaxCurrent ?? 0) && converterCurrents?.MaxCurrent != null;


                // Without an overload calculator, the overload status keeps its Ok-path default of
                // Warning and the results stay empty.
                if (overloadCalculator != null)
                {
                    (ValidationResult overloadValidation, DimensioningResultsOverload overloadDimensioningResults) = overloadCalculator.CalculateOverload();
                    overloadStatus = overloadValidation;
                    overloadResults = overloadDimensioningResults;
                }


                if (ptCalculator != null)
                {
                    (ValidationResult ptValidation, DimensioningResultsOverload ptOverloadDimensioningResults) = ptCalculator.CalculateOverload();
                    // The pt result replaces the overload result only if its utilization is
                    // strictly greater, so the worse of the two decides both the status and the
                    // results.
                    if (Compare.Double.IsGreater(ptOverloadDimensioningResults.OverloadUtilization, overloadResults.OverloadUtilization))
                    {
                        overloadResults = ptOverloadDimensioningResults;
                        overloadStatus = ptValidation;
                    }
                    // The pt flag is carried onto whichever result was kept, even when the
                    // ordinary overload result won.
                    if (ptOverloadDimensioningResults.IncludesPtOverloadResult)
                    {
                        overloadResults = overloadResults.CopyWithPtOverloadResult(true);
                    }
                }
            }
        }

        // Calculation of output frequencies

        var outputFrequencyResults = CalculateStatus4OutputFrequencies(isExtraLowVoltageSupplySystem,
                            requiredFrequencies?.OutputFrequencyMax,
                            requiredFrequencies?.OutputFrequencyContinuous,
                            adjustedData?.MaxOutputFrequency);

        // This is false as soon as either calculable flag is explicitly false. A null
        // converterCurrents or null flags give true.
        isMissingAnyCurrentDimensioningRequirement = !(converterCurrents?.ContinuousCurrentCalculable == false) && !(converterCurrents?.MaxCurrentCalculable == false);

        DimensioningStatusLoad dimensioningStatusLoad = new(
            continuousCurrentStatus,
            maxCurrentStatus,
            outputFrequencyResults.statusMaxOutputFrequency,
            outputFrequencyResults.statusContinusOutputFrequency,
            continuousCurrentUtilizationStatus,
            maxCurrentUtilizationStatus,
            overloadStatus,
            isAlwaysCurrentTypeMax,
            maxRegenerativeStatus,
            isMissingAnyCurrentDimensioningRequirement
        );

        return new LoadRequirements(currentDimensioningResults, dimensioningStatusLoad, overloadResults);
    }

    /// <summary>
    /// Returns Irrelevant when either value is missing, Ok when the converter value is zero, and
    /// otherwise Ok only if the converter value does not exceed the adjusted value. For example, 12
    /// against 10 gives Error.
    /// </summary>
    internal static ValidationResult CalculateStatus4MaxRegenerative(double? converterValue, double? adjustedValue)
    {
        if (!converterValue.HasValue || !adjustedValue.HasValue)
        {
            return ValidationResult.Irrelevant;
        }
        // A regenerative current of zero is accepted whatever the adjusted limit is.
        if (Compare.Double.IsEqual(converterValue, 0))
        {
            return ValidationResult.Ok;
        }

        return Compare.Double.IsLowerOrEqual(converterValue.Value, adjustedValue.Value) ? ValidationResult.Ok : ValidationResult.Error;
    }

    internal static (ValidationResult statusMaxOutputFrequency, ValidationResult statusContinusOutputFrequency) CalculateStatus4OutputFrequencies(bool isExtraLowVoltageSupplySystem
        , double? reqMax, double? reqContinuous, double? adjustedMax)
    {
        // Extra-low-voltage systems skip both frequency checks entirely.
        if (isExtraLowVoltageSupplySystem)
        {
            return (ValidationResult.Irrelevant, ValidationResult.Irrelevant);
        }

        // No requirement gives Irrelevant. A requirement without an adjusted maximum gives
        // Warning. Otherwise the requirement must not exceed the maximum, so 60 against 50 gives
        // Error.
        ValidationResult statusMaxOutputFrequency = !reqMax.HasValue ? ValidationResult.Irrelevant : !adjustedMax.HasValue ? ValidationResult.Warning : Compare.Double.IsLowerOrEqual(reqMax.Value, adjustedMax.Value) ? ValidationResult.Ok : ValidationResult.Error;

        // The continuous requirement is also measured against the adjusted maximum output
        // frequency, because no separate continuous limit is passed in.
        ValidationResult statusContinusOutputFrequency = !reqContinuous.HasValue ? ValidationResult.Irrelevant : !adjustedMax.HasValue ? ValidationResult.Warning : Compare.Double.IsLowerOrEqual(reqContinuous.Value, adjustedMax.Value) ? ValidationResult.Ok : ValidationResult.Error;


        return (statusMaxOutputFrequency, statusContinusOutputFrequency);
    }

    /// <summary>
    /// Checks the pulse frequency validation status
    /// </summary>
    /// <remarks>
    /// This method of checking the status does not differ between
    /// FC and Sinamics, therefore this implementation can be utilized
    /// by both.
    /// </remarks>
    public static DimensioningStatusPulseFrequency CheckPulseFrequency(bool isLowVoltageSupplySystem,
                                                                       PulseFrequencyCatalogData? pulseFreqCatalogData,
                                                                       PulseFrequencyRequirements? pulseFrequencyRequirements)
    {
        // Pulse frequency is only assessed for low-voltage supply systems. For any other system
        // all four parts are Irrelevant.
        if (!isLowVoltageSupplySystem)
        {
            return new DimensioningStatusPulseFrequency(ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Irrelevant);
        }

        // Missing catalog data makes the third part Error and the other three Warning.
        if (pulseFreqCatalogData == null)
        {
            return new DimensioningStatusPulseFrequency(ValidationResult.Warning, ValidationResult.Warning, ValidationResult.Error, ValidationResult.Warning);
        }

        // When neither a minimum nor a maximum requirement is configured, no frequency comparison
        // happens.
        if (pulseFrequencyRequirements == null || (!pulseFrequencyRequirements.MinPulseFrequency.HasValue && !pulseFrequencyRequirements.MaxPulseFrequency.HasValue))
        {
            // Limits that exist only without configuration set the fourth part to Error and the
            // third to Ok. Otherwise the parameterless status is returned.
            if ((pulseFrequencyRequirements != null && pulseFrequencyRequirements.MinPulseFrequencyWithoutConfig.HasValue) ||
                (pulseFrequencyRequirements != null && pulseFrequencyRequirements.MaxPulseFrequencyWithoutConfig.HasValue))
            {
                return new DimensioningStatusPulseFrequency(ValidationResult.Irrelevant, ValidationResult.Irrelevant, ValidationResult.Ok, ValidationResult.Error);
            }
            return new DimensioningStatusPulseFrequency();
        }

        ValidationResult statusMinPulseFrequency = ValidationResult.Irrelevant;
        ValidationResult statusMaxPulseFrequency = ValidationResult.Irrelevant;

        // Note: minimum pulse frequency can be defined via the main parameters and/or via the requirements
        if (pulseFrequencyRequirements.MinPulseFrequency.HasValue)
        {
            statusMinPulseFrequency = ValidationResult.Ok;
            // The catalog pulse frequency must not be below the minimum. Equality passes.
            if (Compare.Double.IsLower(pulseFreqCatalogData.PulseFrequency, pulseFrequencyRequirements.MinPulseFrequency.Value))
            {
                statusMinPulseFrequency = ValidationResult.Error;
            }
        }

        // Note: maximum pulse frequency can be defined via the main parameters and/or via the requirements and/or via the maximum cpu pulse frequency
        if (pulseFrequencyRequirements.MaxPulseFrequency.HasValue)
        {
            statusMaxPulseFrequency = ValidationResult.Ok;
            // The catalog pulse frequency must not be above the configured maximum.
            if (Compare.Double.IsGreater(pulseFreqCatalogData.PulseFrequency, pulseFrequencyRequirements.MaxPulseFrequency.Value))
            {
                statusMaxPulseFrequency = ValidationResult.Error;
            }
        }
        // The CPU limit can only turn the maximum status into Error, never set it to Ok. If only
        // the CPU limit is given and it is met, the status stays Irrelevant. For example, catalog
        // 8 with max 16 and CPU limit 4 gives Error.
        if (pulseFrequencyRequirements.MaxPulseFrequencyByCpu.HasValue)
        {
            if (Compare.Double.IsGreater(pulseFreqCatalogData.PulseFrequency, pulseFrequencyRequirements.MaxPulseFrequencyByCpu.Value))
            {
                statusMaxPulseFrequency = ValidationResult.Error;
            }
        }

        return new DimensioningStatusPulseFrequency(statusMinPulseFrequency, statusMaxPulseFrequency, ValidationResult.Ok, ValidationResult.Ok);
    }

    /// <summary>
    /// Decides whether there are usable currents. Both sources null, motor currents lacking max or
    /// effective current, or simple currents lacking an RMS value all give false.
    /// </summary>
    private static bool CurrentsAvailable(MotorCurrentsForConverterDimensioning? motorCurrents, SimpleLoadCurrents? simpleLoadCurrents)
    {
        if (motorCurrents == null && simpleLoadCurrents == null)
        {
            return false;
        }
        if (motorCurrents != null)
        {
            if (!motorCurrents.MaxCurrent.HasValue || !motorCurrents.EffectiveCurrent.HasValue)
            {
                // Incomplete motor currents still count as available when a calculation error is
                // flagged. This lets the caller's error branch report Warning instead of
                // Irrelevant.
                if (!motorCurrents.CurrentCalculationErrorOccurred)
                {
                    return false;
                }
            }
        }
        if (simpleLoadCurrents != null)
        {
            if (!simpleLoadCurrents.RequiredRmsCurrent.HasValue)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Checks the used installation of the converter compared to the selection settings
    /// </summary>
    /// <param name="portfolioSelectionSettings">defines what installation was selected</param>
    /// <returns><see cref="ValidationResult.Error"/> if installation check was not ok <br/>
    /// <see cref="ValidationResult.Irrelevant"/> otherwise
    /// </returns>
    public static ValidationResult CheckInstallation(FreqConvProductData freqConvProductData, FreqConvPortfolioSelectionSettings portfolioSelectionSettings)
    {
        // A missing product or missing general data is reported as Error.
        if (freqConvProductData?.GeneralData == null)
        {
            return ValidationResult.Error;
        }
        // Installation devices and non-integrated distributed units are accepted only when
        // migration portfolios are selected.
        if (freqConvProductData.GeneralData.Configuration == Configuration.InstallationDevice
            || freqConvProductData.GeneralData.Configuration == Configuration.DistributedNotMotorIntegrated)
        {
            if (portfolioSelectionSettings.Installation != PortfolioInstallation.AnyForMigration)
            {
                return ValidationResult.Error;
            }
        }

        // A cabinet unit fails only when the installation is not central cabinet mounted and the
        // mounting is also not Irrelevant. Either condition alone is tolerated.
        if (freqConvProductData.GeneralData.Configuration == Configuration.CabinetUnit)
        {
            if (portfolioSelectionSettings.Installation != PortfolioInstallation.CentralCabinetMounted
                && portfolioSelectionSettings.Mounting != PortfolioFcMounting.Irrelevant)
            {
                return ValidationResult.Error;
            }
        }

        // Passing checks yield Irrelevant. This method never returns Ok.
        return ValidationResult.Irrelevant;
    }

    private static ValidationResult GetContinuousCurrentUtilization(ConverterCurrentsData? converterCurrents, double adjustedRatedCurrent)
    {
        // A flag explicitly set to false gives Error, before the presence of the current is even
        // checked.
        if (converterCurrents?.ContinuousCurrentCalculable == false)
        {
            return ValidationResult.Error;
        }

        if (converterCurrents == null || !converterCurrents.ContinuousCurrent.HasValue)
        {
            return ValidationResult.Irrelevant;
        }
        // The limits are the adjusted rated current and 1.2 times that value, so a rating of 100
        // yields limits 100 and 120.
        return DetermineValidationResult.Determine(converterCurrents.ContinuousCurrent.Value, adjustedRatedCurrent, adjustedRatedCurrent * 1.2);
    }

    private static ValidationResult GetMaxCurrentUtilization(ConverterCurrentsData? converterCurrents, double adjustedMaxCurrent)
    {
        if (converterCurrents?.MaxCurrentCalculable == false)
        {
            return ValidationResult.Error;
        }
        if (converterCurrents == null || !converterCurrents.MaxCurrent.HasValue)
        {
            return ValidationResult.Irrelevant;
        }
        // Unlike the continuous check, this passes only a single limit, the adjusted maximum
        // current.
        return DetermineValidationResult.Determine(converterCurrents.MaxCurrent.Value, adjustedMaxCurrent);
    }
}
