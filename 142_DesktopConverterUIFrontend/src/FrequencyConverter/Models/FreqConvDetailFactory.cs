/*
 * Builds the rows of a frequency-converter details view, as SuitabilityDetailModel lists, from one
 * GetFreqConvDetailsResult plus the voltage data and ambient conditions held by the base class.
 * Each public Get* method first checks the inherited IsPending and ErrorOccurred flags. It then
 * reads the dimensioning status, cast to FreqConvDimensioningStatus, to choose validation icons,
 * formats numbers through UnitGlobalization and looks up labels through Globalization. A row whose
 * check ends in Error is usually forced visible even when details are collapsed. All shared state
 * is read-only and set in the constructor, so after construction the methods can be called in any
 * order and any number of times.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.Converter.UI.Frontend.Common.Models;
using Cyravex.Collections.Generic;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Compare = Siemens.Sizer.Significance.Compare;
using SZDouble = Siemens.Sizer.Significance.SZDouble;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Models;

/// <summary>
/// Members used here but not declared here, such as IsPending, ErrorOccurred, VoltageData,
/// Globalization, UnitGlobalization, ImageProvider, UtilizationLimit and the GetModelFor* helpers,
/// come from the BaseDetailFactory chain.
/// </summary>
public class FreqConvDetailFactory : BaseDetailFactory
{
    /// <summary>
    /// May be null. Most methods reach it through null-conditional access, but
    /// GetMainsSuitabilityAndMotorMaxSpeedModels and GetCurrentUtilizationModels dereference it
    /// directly. Those two rely on GetSuitabilityData having already confirmed that the product is
    /// in the database.
    /// </summary>
    private readonly GetFreqConvDetailsResult _detailsResult;
    private readonly bool               _isMotorSelected;
    /// <summary>
    /// Decides whether the Phases row is added in GetMainsSuitabilityAndMotorMaxSpeedModels.
    /// </summary>
    private readonly bool               _isLowVoltageSupplySystem;
    /// <summary>
    /// When true, GetFrequencyData returns an empty list, whatever the pending, error or database
    /// state.
    /// </summary>
    private readonly bool               _isExtraLowVoltageSupplySystem;

    public FreqConvDetailFactory(bool isPending, bool errorOccurred, GetFreqConvDetailsResult detailsResult, AmbientConditions? converterAmbientConditions, ConverterVoltageData voltageData, ISizerGlobalization globalization, bool isMotorSelected)
        : base(isPending, errorOccurred, voltageData, globalization, converterAmbientConditions)
    {
        _detailsResult                 = detailsResult;
        _isMotorSelected               = isMotorSelected;
        // Without voltage data both flags take defaults: extra-low is false and low is true. The
        // Phases row is therefore still shown, and the frequency rows are not suppressed.
        _isExtraLowVoltageSupplySystem = voltageData?.StandardSupplySystem.IsExtraLowVoltage() ?? false;
        _isLowVoltageSupplySystem      = voltageData?.StandardSupplySystem.IsLowVoltage()      ?? true;
    }

    /// <summary>
    /// Returns rows in a fixed order: current utilization (only with a converter status), mains and
    /// motor speed, altitude, temperature, motor-converter combination, portfolio, optional
    /// reluctance, then the optional gantry and main/sub mismatch warnings.
    /// </summary>
    public IEnumerable<SuitabilityDetailModel> GetSuitabilityData(bool showDetails)
    {
        var details = new List<SuitabilityDetailModel>();

        // A null details result fails the "!= true" test as well, so pending, error, a missing
        // result and a product missing from the database all give an empty list.
        if (IsPending || ErrorOccurred || _detailsResult?.ProductAvailableInDatabase != true)
        {
            return details;
        }

        var isConverterOverload = false;

        // The combination icon stays Irrelevant unless the status is really a
        // FreqConvDimensioningStatus.
        var validationImage = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);
        var statusData = _detailsResult.CompleteDimensioningData.DimensioningStatus as FreqConvDimensioningStatus;
        if (statusData != null)
        {
            validationImage = ImageProvider.GetDimensioningIcon4Result(statusData.Constraints.Ok_Motor);
            // An Error on the motor check makes the combination row visible even when showDetails
            // is false.
            isConverterOverload = statusData.Constraints.Ok_Motor == ValidationResult.Error;
                
            // GetCurrentUtilizationModels reads statusData.Load without a null check, so it must
            // only run inside this branch, where the cast has succeeded.
            details.AddRange(GetCurrentUtilizationModels(showDetails));
        }

        details.AddRange(GetMainsSuitabilityAndMotorMaxSpeedModels(showDetails));

        // Both ambient rows share this tooltip id and one derating tooltip built from the
        // dimensioning derating factors.
        var tooltipName = "ID_AmbientConditionsTooltip";
        var tooltipContent = GetDeratingTooltip(_detailsResult.CompleteDimensioningData.DeratingFactors);
        // With no ambient conditions the actual value passes as null, and with no converter status
        // the check falls back to Irrelevant. The altitude limit comes from the result's ambient
        // condition limits either way.
        details.Add(GetModelForAmbientCondition("ID_InstallationAltitude", ConverterAmbientConditions?.InstallationAltitude, _detailsResult.AmbientConditionLimits.InstallationAltitudeLimit, UnitGroupId.Distance, statusData?.Environment.Ok_Altitude ?? ValidationResult.Irrelevant, tooltipName, tooltipContent, showDetails));
        details.Add(GetModelForAmbientCondition("ID_Temperature", ConverterAmbientConditions?.AmbientTemperature, _detailsResult.AmbientConditionLimits.AmbientTemperatureLimit, UnitGroupId.Temperature, statusData?.Environment.Ok_AmbientTemperature ?? ValidationResult.Irrelevant, tooltipName, tooltipContent, showDetails));

        details.Add(new SuitabilityDetailModel("ID_MotorConverterCombination", validationImage, IsPending, showDetails || isConverterOverload));
        // Every link in the chain down to SumState is null-conditional, so a missing portfolio
        // status shows an Irrelevant row instead of failing.
        details.Add(GetModelForStatusData("ID_Axis_PortfolioSelection", _detailsResult?.CompleteDimensioningData?.DimensioningStatus?.PortfolioSettings?.SumState ?? ValidationResult.Irrelevant, showDetails));
        // The property pattern matches only a non-null value other than Irrelevant, so the
        // reluctance row is left out both when there is no converter status and when the check
        // does not apply.
        if (statusData?.Ok_ReluctanceSupport is { } reluctance and not ValidationResult.Irrelevant)
        {
            details.Add(GetModelForStatusData("ID_ReluctanceSupport", reluctance, showDetails));
        }

        // The mismatch warnings are always visible (the last argument is true) and always carry a
        // Warning icon.
        if (!_detailsResult.GantrySidesMatch)
        {
            details.Add(GetModelForStatusData("Sizer_ID_GantryConverterEqualOrderNumbers_Warning_Title", ValidationResult.Warning, true));
        }

        if (!_detailsResult.MainSubSidesMatch)
        {
            details.Add(GetModelForStatusData("Sizer_ID_MainSubConverterEqualOrderNumbers_Warning_Title", ValidationResult.Warning, true));
        }

        return details;
    }

    /// <summary>
    /// Needs a non-null details result with CompleteDimensioningData. It also needs CatalogData
    /// whenever VoltageData is set, because both are dereferenced without null checks.
    /// </summary>
    internal IList<SuitabilityDetailModel> GetMainsSuitabilityAndMotorMaxSpeedModels(bool showDetails)
    {
        IList<SuitabilityDetailModel> details = new List<SuitabilityDetailModel>();

        // These defaults (empty text, Irrelevant icon, unit "ID_NotAvailable") are what the rows
        // show when there is no converter status or no voltage data.
        var installationText = string.Empty;
        var isInstallationOverload = false;
        var installationStateImage = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);
        var fromPermanentlyDivergentSupplyVoltageToStandardSupplySystem = string.Empty;
        var lineVoltageRangeString = string.Empty;
        var voltageUnit = "ID_NotAvailable";
        var voltageOverload = false;
        var voltageStateImage = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);
        var phaseText = string.Empty;
        var phaseOverload = false;
        var phaseStateImage = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);
        var frequencyText = string.Empty;
        var frequencyOverload = false;
        var frequencyStateImage = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);


        var statusData = _detailsResult.CompleteDimensioningData.DimensioningStatus as FreqConvDimensioningStatus;
        var catalogData = _detailsResult.CatalogData;

        if (null != statusData)
        {
            // The installation row is built only on Error, so a passing installation check adds no
            // row at all.
            isInstallationOverload = statusData.Ok_Installation == ValidationResult.Error;
            if (isInstallationOverload)
            {
                installationStateImage = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Error);
            }

            // Merges the minimum-voltage and maximum-voltage checks into one state, so the single
            // line-voltage row gets one icon and one overload flag for both.
            var largestVoltageSumState = SumStateCalculator.GetSumState([statusData.Mains.Ok_Voltage_Min, statusData.Mains.Ok_Voltage_Max]);
            voltageStateImage = ImageProvider.GetDimensioningIcon4Result(largestVoltageSumState);
            voltageOverload = largestVoltageSumState == ValidationResult.Error;

            phaseStateImage = ImageProvider.GetDimensioningIcon4Result(statusData.Mains.Ok_Mains_Phases);
            phaseOverload = statusData.Mains.Ok_Mains_Phases == ValidationResult.Error;

            frequencyStateImage = ImageProvider.GetDimensioningIcon4Result(statusData.Mains.Ok_Mains_Frequency);
            frequencyOverload = statusData.Mains.Ok_Mains_Frequency == ValidationResult.Error;
        }

        if (isInstallationOverload)
        {
            // The installation text is the translated text id of the catalog configuration, shown
            // so the user can see which configuration failed.
            installationText = Globalization.GetTranslatedText(_detailsResult.CatalogData.Configuration.GetTextId(), true);
            details.Add(new SuitabilityDetailModel("Sizer_ID_FreqConv_Installation", installationText, installationStateImage, false, true));
        }

        if (null != VoltageData)
        {
            // Converts catalog minimum and maximum line voltage together, so both share one unit
            // string in the range.
            var (valueMin, valueMax, unit) = UnitGlobalization.ConvertValuesToOptimalUnit(catalogData.MinLineVoltage, catalogData.MaxLineVoltage, UnitGroupId.Voltage);

            // If the divergent voltage equals the nominal voltage of the standard supply system,
            // within the comparer's tolerance, one value is shown. Otherwise both are joined. For
            // example, 380 against a 400 system gives "380-400".
            fromPermanentlyDivergentSupplyVoltageToStandardSupplySystem = Compare.Double.IsEqual(VoltageData.PermanentlyDivergentSupplyVoltage, VoltageData.StandardSupplySystem.GetVoltageFromStandardSupplySystemEnum())
                                                                              ? VoltageData.PermanentlyDivergentSupplyVoltage.ToString()
                                                                              : VoltageData.PermanentlyDivergentSupplyVoltage + "-" + VoltageData.StandardSupplySystem.GetVoltageFromStandardSupplySystemEnum();
            // The catalog range, such as "380-480", is shown together with the unit returned by
            // the conversion above.
            lineVoltageRangeString = valueMin + "-" + valueMax;
            voltageUnit = unit;

            // Phase count and frequency come from the standard supply system enum, not from the
            // dimensioning status.
            phaseText = VoltageData.StandardSupplySystem.GetPhasesFromStandardSupplySystemEnum().ToString();
            frequencyText = VoltageData.StandardSupplySystem.GetFrequencyFromStandardSupplySystemEnum().ToString();
        }

        // Comparing with true treats a missing AdjustedData as false, so the maximum motor speed
        // row appears only for synchronous motors.
        if ( _detailsResult?.AdjustedData?.MaxMotorSpeedData.IsSynchMotor == true)
        {
            details.Add(GetModelForMaxMotorSpeedData("ID_MaxMotorSpeed",
                    _detailsResult.AdjustedData.MaxMotorSpeedData.MaxMotorSpeed,
                    _detailsResult.AdjustedData.MaxMotorSpeedData.MaxMotorSpeedLimit,
                    _detailsResult.AdjustedData.MaxMotorSpeedData.MaxMotorSpeedLimitWithoutVpm,
                    statusData?.DimensioningStatusVpm?.Ok_MaxMotorSpeed ?? ValidationResult.Irrelevant,
                    showDetails));
        }

        // The line voltage row is always added, even without voltage data. In that case it shows
        // empty strings with the "ID_NotAvailable" unit.
        details.Add(new SuitabilityDetailModel("ID_LineVoltage",
            fromPermanentlyDivergentSupplyVoltageToStandardSupplySystem, lineVoltageRangeString, voltageUnit,
            voltageStateImage, "", IsPending, showDetails || voltageOverload));
        // Also true when there is no voltage data, because of the constructor default.
        if (_isLowVoltageSupplySystem)
        {
            details.Add(new SuitabilityDetailModel("ID_Phases",
                phaseText, phaseStateImage, IsPending, showDetails || phaseOverload));
        }

        // The mains frequency row needs a converter status whose frequency check applies. Its unit
        // is left empty and the Hz label comes from the tooltip id.
        if (statusData != null && statusData.Mains.Ok_Mains_Frequency != ValidationResult.Irrelevant)
        {
            var frequencyUnit = string.Empty;
            var tooltipName = "ID_Frequency_Hz";
            details.Add(new SuitabilityDetailModel("ID_FrequencyConverter_MainsFrequency", frequencyText, frequencyUnit,
                tooltipName, frequencyStateImage, IsPending, showDetails || frequencyOverload));
        }

        return details;
    }

    /// <summary>
    /// Precondition: the status must be a FreqConvDimensioningStatus, because statusData.Load is
    /// read unguarded. Row order: continuous utilization, maximum utilization, continuous current,
    /// maximum current, overload rows, then optional maximum regenerative current.
    /// </summary>
    internal IList<SuitabilityDetailModel> GetCurrentUtilizationModels(bool showDetails)
    {
        IList<SuitabilityDetailModel> details = new List<SuitabilityDetailModel>();

        var statusData = _detailsResult.CompleteDimensioningData.DimensioningStatus as FreqConvDimensioningStatus;
        var results = _detailsResult.CompleteDimensioningData.DimensioningResults;
        var dimensioningResultsOverload = _detailsResult.CompleteDimensioningData.DimensioningResultsOverload;

        // Ok_Converter_OperatingAt0Hz is passed as isAvailable. When it is false and the
        // utilization value is null, the row shows the translated "not available" text instead of
        // an empty string.
        details.Add(GetModelForFreqConvUtilizationData("ID_ContinuousCurrentUtilization",
                                                       results?.ThermalUtilization,
                                                       statusData.Load.Ok_Converter_Thermal_Utilization,
                                                       statusData.Load.Ok_Converter_OperatingAt0Hz));
        // The tooltip id is supplied only when the maximum utilization comes from regenerative
        // operation. Otherwise null is passed.
        details.Add(GetModelForFreqConvUtilizationCondition("ID_MaxCurrentUtilization",
                                                       results?.MaxUtilization,
                                                       statusData.Load.Ok_Converter_Current_Max_Utilization,
                                                       results?.IsMaxUtilizationRegenerative == true ? "ID_MaxCurrentUtilizationTooltip" : null,
                                                       statusData.Load.Ok_Converter_OperatingAt0Hz));

        var converterCurrents = _detailsResult.CompleteDimensioningData.ConverterCurrentsData;
        // Actual is the converter's continuous current. The limit is the adjusted rated current,
        // or the unadjusted continuous current when there is no adjusted data. The
        // Factor4Continuous derating factor picks the double overload, which marks the row derated
        // when the factor is not 1.
        details.Add(GetModelForFreqConvAdjustedData("ID_ContinuousCurrent",
                                                    (converterCurrents.ContinuousCurrent),
                                                    _detailsResult?.AdjustedData?.AdjustedRatedCurrent ?? converterCurrents.ContinuousCurrent,
                                                    statusData.Load.Ok_Converter_Current_Continuous,
                                                    showDetails,
                                                    _detailsResult?.CompleteDimensioningData.DeratingFactors.Factor4Continuous,
                                                    statusData.Load.Ok_Converter_OperatingAt0Hz));

        // This call passes a bool, so the bool overload is used and IsMaxCurrentAdjusted directly
        // marks the row as derated.
        details.Add(GetModelForFreqConvAdjustedData("ID_MaxCurrent",
                                                    (converterCurrents.MaxCurrent),
                                                    _detailsResult?.AdjustedData?.AdjustedMaxCurrent ?? converterCurrents.MaxCurrent,
                                                    statusData.Load.Ok_Converter_Current_Max,
                                                    showDetails,
                                                    _detailsResult?.AdjustedData?.IsMaxCurrentAdjusted ?? false,
                                                    statusData.Load.Ok_Converter_OperatingAt0Hz));

        // The overload rows come from the base class, fed by the overload check and the separate
        // overload dimensioning results.
        details.AddRange(GetOverloadModels(statusData.Load.Ok_Converter_Overload_Calculated, dimensioningResultsOverload));

        // The regenerative current row exists only when the catalog lists a maximum regenerative
        // current.
        if (_detailsResult?.CatalogData.MaxRegenerativeCurrent != null)
        {
            // The 0 or 1 goes to the double overload as a derating factor. If adjusted, 0 is
            // passed, 0 is not equal to 1 and the row is derated. If not adjusted, 1 is passed and
            // it is not derated. isAvailable is fixed to true.
            details.Add(GetModelForFreqConvAdjustedData("ID_MaxRegenerativeCurrent",
                (converterCurrents.MaxRegenerativeCurrent),
                _detailsResult.AdjustedData?.MaxRegenerativeCurrent ?? converterCurrents.MaxRegenerativeCurrent,
                statusData.Load.Ok_Converter_Current_MaxRegenerative,
                showDetails,
                _detailsResult.AdjustedData?.IsMaxRegenerativeCurrentAdjusted == true ? 0 : 1,
                true));
        }

        return details;
    }

    /// <summary>
    /// Turns a derating factor into the derated flag. Null or a factor equal to 1 (within
    /// tolerance) means not derated; 0.9 means derated.
    /// </summary>
    internal SuitabilityDetailModel GetModelForFreqConvAdjustedData(string textId, double? actual, double? limit, ValidationResult validationResult, bool showDetails, double? deratingFactor, bool isAvailable)
    {
        var isDerated = deratingFactor.HasValue && !Compare.Double.IsEqual(deratingFactor.Value, 1.0);
        return GetModelForFreqConvAdjustedData(textId, actual, limit, validationResult, showDetails, isDerated, isAvailable);
    }

    /// <summary>
    /// Formats the actual and limit currents in amperes with one decimal. A null actual stays empty
    /// unless isAvailable is false.
    /// </summary>
    internal SuitabilityDetailModel GetModelForFreqConvAdjustedData(string textId, double? actual, double? limit, ValidationResult validationResult, bool showDetails, bool isDerated, bool isAvailable)
    {
        var actualString = string.Empty;
        if (actual != null)
        {
            (actualString, _) = UnitGlobalization.ConvertValueToUnit(new SZDouble(actual.Value), UnitGroupId.Current, UnitId.Ampere1dp);
        }
        else if (!isAvailable)
        {
            actualString = Globalization.GetTranslatedText("ID_NotAvailable", Globalization.GetCurrentCulture(), true);
        }

        // Without a limit the row has empty values, the "ID_NotAvailable" unit and an Irrelevant
        // icon, and ignores the given validation result, so only showDetails can make it visible.
        if (limit != null)
        {
            var (limitValue, unit) = UnitGlobalization.ConvertValueToUnit(new SZDouble(limit.Value), UnitGroupId.Current, UnitId.Ampere1dp);
            // An Error result forces the row visible even when showDetails is false.
            var isOverload = validationResult == ValidationResult.Error;
            return new SuitabilityDetailModel(textId, actualString, limitValue, unit, ImageProvider.GetDimensioningIcon4Result(validationResult), IsPending, showDetails || isOverload, isDerated);
        }
        return new SuitabilityDetailModel(textId, string.Empty, string.Empty, "ID_NotAvailable", ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant), IsPending, showDetails);
    }

    /// <summary>
    /// Converts a dummy 0 together with UtilizationLimit only to get the limit text and the
    /// percentage unit. The actual value is then converted against the same limit, so both columns
    /// use one unit. The row is always visible, because the final argument is always true.
    /// </summary>
    public SuitabilityDetailModel GetModelForFreqConvUtilizationData(string textId, double? actual, ValidationResult validationResult, bool isAvailable)
    {
        string actualString  = string.Empty;
        string limitValue    = string.Empty;
        string unitString    = string.Empty;
        var limitIfNoue = true;

        (_, limitValue, unitString) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(0), UtilizationLimit, UnitGroupId.Percentage);

        if (actual != null)
        {
            (actualString, _, _) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(actual.Value), UtilizationLimit, UnitGroupId.Percentage);
        }
        else if (!isAvailable)
        {
            actualString = Globalization.GetTranslatedText("ID_NotAvailable", Globalization.GetCurrentCulture(), true);
        }

        return new SuitabilityDetailModel(textId, actualString, limitValue, unitString, ImageProvider.GetDimensioningIcon4Result(validationResult), IsPending, limitIfNoue);
    }

    /// <summary>
    /// Works like GetModelForFreqConvUtilizationData, but also translates staticTooltip into the
    /// row tooltip. The row is always visible, whatever the validation result.
    /// </summary>
    internal SuitabilityDetailModel GetModelForFreqConvUtilizationCondition(string textId, double? actual, ValidationResult validationResult, string staticTooltip, bool isAvailable)
    {
        string actualString = string.Empty;
        string limitValue   = string.Empty;
        string unitString   = string.Empty;

        (_, limitValue, unitString) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(0), UtilizationLimit, UnitGroupId.Percentage);

        if (actual != null)
        {
            (actualString, _, _) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(actual.Value), UtilizationLimit, UnitGroupId.Percentage);
        }
        else if (!isAvailable)
        {
            actualString = Globalization.GetTranslatedText("ID_NotAvailable", Globalization.GetCurrentCulture(), true);
        }

        return new SuitabilityDetailModel(textId, 
                                          actualString,
                                          limitValue,
                                          unitString,
                                          ImageProvider.GetDimensioningIcon4Result(validationResult),
                                          Globalization.GetTranslatedText(staticTooltip, Globalization.GetCurrentCulture(), true),
                                          IsPending, 
                                          true);
    }


    /// <summary>
    /// Pending or error gives the suitability title. The regenerative power title is used when
    /// energy is dissipated but no resistor adjusted data exists, or when a custom braking resistor
    /// is selected. Every other case also gets the suitability title.
    /// </summary>
    public string GetBrakingResistorSuitabilityTitle()
    {
        if (IsPending || ErrorOccurred)
        {
            return Globalization.GetTranslatedText("ID_BrakingResistor_Suitability", Globalization.GetCurrentCulture(), true);
        }

        if ((_detailsResult?.CompleteDimensioningData?.RegenerativeEnergyData?.IsEnergyDissipation == true &&
             _detailsResult?.CompleteDimensioningData?.BrakingResistorAdjustedData is null) ||
            _detailsResult?.CompleteDimensioningData?.BrakingResistorDimensioningResults?.CustomBrakingResistorSelected == true)
        {
            return Globalization.GetTranslatedText("ID_BrakingResistor_RegenerativePower_Title", Globalization.GetCurrentCulture(), true);
        }

        return Globalization.GetTranslatedText("ID_BrakingResistor_Suitability", Globalization.GetCurrentCulture(), true);
    }

    /// <summary>
    /// Always returns six rows in fixed order: cycle duration, duty cycle, mean regenerative power,
    /// maximum braking power, mean braking power and utilization. When pending or in error only the
    /// labels are filled, and units stay "ID_NotAvailable".
    /// </summary>
    public IEnumerable<SuitabilityDetailModel> GetBrakingResistorSuitabilityData(bool showDetails)
    {
        var cycleDuration = string.Empty;
        var cycleDurationUnit = "ID_NotAvailable";
        var dutyCycle = string.Empty;
        var dutyCycleUnit = "ID_NotAvailable";
        var meanPower = string.Empty;
        var meanPowerUnit = "ID_NotAvailable";

        var meanBrakingPower = string.Empty;
        var meanBrakingPowerLimit = string.Empty;
        var meanBrakingPowerUnit = "ID_NotAvailable";
        var meanBrakingPowerImage = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);
        var maxBrakingPower = string.Empty;
        var maxBrakingPowerLimit = string.Empty;
        var maxBrakingPowerUnit = "ID_NotAvailable";
        var maxBrakingPowerImage = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);
        var maxBrakingPowerTooltip = string.Empty;
        var constraint = string.Empty;
        var constraintLimit = string.Empty;
        var constraintUnit = "ID_NotAvailable";
        var constraintImage = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);

        bool isMeanPowerDerated = false;
        bool isPowerDerated = false;

        var brakingResistorDimensioningResults = _detailsResult?.CompleteDimensioningData?.BrakingResistorDimensioningResults;
        var brakingResistorAdjustedData        = _detailsResult?.CompleteDimensioningData?.BrakingResistorAdjustedData;
        var brakingChopperAdjustedData         = _detailsResult?.CompleteDimensioningData?.BrakingChopperAdjustedData;


        if (!IsPending && !ErrorOccurred)
        {
            // A null value compares as false, so missing braking data counts as no
            // electrical-brake contribution.
            var isMaximumBrakingPowerFromElectricalBrakeValid = brakingResistorDimensioningResults?.MaximumBrakingPowerFromElectricalBrake > 0;
            var maxBrakingPowerFromResistor = new SZDouble(0);
            var ratedPower = new SZDouble(0);
            // Utilization is always judged against a fixed 100 percent limit.
            var powerUtilizationCatalogLimit = new SZDouble(100);

            // Resistor adjusted data takes precedence. Chopper adjusted data supplies peak and
            // rated power only when there is no resistor data. With neither, both limits stay 0.
            if (brakingResistorAdjustedData is not null)
            {
                maxBrakingPowerFromResistor = brakingResistorAdjustedData.PeakPower;
                ratedPower                  = brakingResistorAdjustedData.ContinuousPower;
            }
            else if (brakingChopperAdjustedData is not null)
            {
                maxBrakingPowerFromResistor = brakingChopperAdjustedData.BrakingPowerMax;
                ratedPower                  = brakingChopperAdjustedData.BrakingPowerRated;
            }

            var cycleDurationActual = new SZDouble(0);
            var dutyCycleActual = new SZDouble(0);
            var meanPowerActual = new SZDouble(0);
            double maxBrakingPowerActualFromResistor = 0;
            double maxBrakingPowerActualFromElectricBrake = 0;
            var maxBrakingPowerActual = new SZDouble(0);

            if (brakingResistorDimensioningResults is not null)
            {
                // A null in any dimensioning value gives 0, because the division carries the null
                // forward and the null-coalescing default replaces it.
                cycleDurationActual = new SZDouble(brakingResistorDimensioningResults.LoadCycleDuration ?? default);
                dutyCycleActual = new SZDouble(brakingResistorDimensioningResults.LoadRegenerativeDutyCycle ?? default);
                // Powers are divided by 1000 before display. For example, 2500 becomes 2.5 in the
                // power unit group.
                meanPowerActual = new SZDouble((brakingResistorDimensioningResults.LoadMeanRegenerativePower / 1000) ?? default);
                maxBrakingPowerActualFromResistor = (brakingResistorDimensioningResults.MaximumBrakingPowerFromLoad / 1000) ?? default;
                // Negative braking powers are clamped to 0, so a motoring-only value never shows a
                // negative maximum.
                maxBrakingPowerActualFromResistor = Math.Max(maxBrakingPowerActualFromResistor, 0);
                maxBrakingPowerActualFromElectricBrake = (brakingResistorDimensioningResults.MaximumBrakingPowerFromElectricalBrake / 1000) ?? default;
                maxBrakingPowerActualFromElectricBrake = Math.Max(maxBrakingPowerActualFromElectricBrake, 0);
                // The displayed maximum is the larger contribution. For example, 3.2 from the load
                // and 4.1 from the electrical brake gives 4.1.
                maxBrakingPowerActual = new SZDouble(Math.Max(maxBrakingPowerActualFromResistor, maxBrakingPowerActualFromElectricBrake));
            }

            (cycleDuration, cycleDurationUnit)     = UnitGlobalization.ConvertValueToOptimalUnit(cycleDurationActual,   UnitGroupId.Time);
            (dutyCycle, dutyCycleUnit)             = UnitGlobalization.ConvertValueToOptimalUnit(dutyCycleActual,       UnitGroupId.Percentage);
            (meanPower, meanPowerUnit)             = UnitGlobalization.ConvertValueToOptimalUnit(meanPowerActual,       UnitGroupId.Power);
            (maxBrakingPower, maxBrakingPowerUnit) = UnitGlobalization.ConvertValueToOptimalUnit(maxBrakingPowerActual, UnitGroupId.Power);

            // The tooltip lists both contributions (load and electrical brake) only when the
            // electrical brake value is positive. Otherwise the maximum row has no tooltip.
            if (isMaximumBrakingPowerFromElectricalBrakeValid)
            {
                maxBrakingPowerTooltip = new InfoTooltip(true,
                                             "ID_BrakingResistor_MaxBrakingPower_Tooltip",
                                             Globalization,
                                             new KeyValuePair<SZDouble, UnitGroupId>(new SZDouble(maxBrakingPowerActualFromResistor), UnitGroupId.Power),
                                             new KeyValuePair<SZDouble, UnitGroupId>(new SZDouble(maxBrakingPowerActualFromElectricBrake), UnitGroupId.Power)).TooltipText;
            }

            // Resistor branch, used only for a catalog resistor that is not custom. It fills mean
            // power against rated power, maximum power against peak power, and utilization against
            // 100 percent.
            if (brakingResistorDimensioningResults?.CustomBrakingResistorSelected != true && brakingResistorAdjustedData != null)
            {
                var meanBrakingPowerActualValue = new SZDouble((brakingResistorDimensioningResults?.MeanBrakingPower / 1000) ?? 0);
                var meanBrakingPowerUtilizationActual = new SZDouble(brakingResistorDimensioningResults?.Utilization ?? 0d);

                // A failed cast leaves status null, and the icons then stay Irrelevant.
                var status = _detailsResult!.CompleteDimensioningData.DimensioningStatus as FreqConvDimensioningStatus;

                (meanBrakingPower, meanBrakingPowerLimit, meanBrakingPowerUnit) = UnitGlobalization.ConvertValuesToOptimalUnit(meanBrakingPowerActualValue, ratedPower, UnitGroupId.Power);
                (maxBrakingPower, maxBrakingPowerLimit, maxBrakingPowerUnit)    = UnitGlobalization.ConvertValuesToOptimalUnit(maxBrakingPowerActual, maxBrakingPowerFromResistor, UnitGroupId.Power);
                (constraint, constraintLimit, constraintUnit)                   = UnitGlobalization.ConvertValuesToOptimalUnit(meanBrakingPowerUtilizationActual, powerUtilizationCatalogLimit, UnitGroupId.Percentage);

                // The three icons come only from the resistor part of the status. Without it the
                // values still show, with Irrelevant icons.
                if (status?.BrakingResistor != null)
                {
                    maxBrakingPowerImage  = ImageProvider.GetDimensioningIcon4Result(status.BrakingResistor.Ok_MaxBrakingPower);
                    meanBrakingPowerImage = ImageProvider.GetDimensioningIcon4Result(status.BrakingResistor.Ok_MeanBrakingPower);
                    constraintImage       = ImageProvider.GetDimensioningIcon4Result(status.BrakingResistor.Ok_Utilization);
                }
            }
            else if (brakingChopperAdjustedData != null)
            {
                // Chopper branch. A missing derating factor becomes 0, which does not equal 1 and
                // therefore counts as derated.
                var productDeratingFactor = _detailsResult?.CompleteDimensioningData?.DeratingFactors.Factor4Max ?? 0d;
                var lineDeratingFactor = _detailsResult?.CompleteDimensioningData?.DeratingFactors.Factor4Continuous ?? 0d;

                isMeanPowerDerated = !Compare.Double.IsEqual(productDeratingFactor, 1d);
                isPowerDerated = !Compare.Double.IsEqual(lineDeratingFactor, 1d);

                // This branch never fills the utilization values, so the last row keeps empty
                // strings and "ID_NotAvailable".
                var meanBrakingPowerActualValue = new SZDouble((brakingResistorDimensioningResults?.MeanBrakingPower / 1000) ?? 0);

                var status = _detailsResult!.CompleteDimensioningData.DimensioningStatus as FreqConvDimensioningStatus;

                (meanBrakingPower, meanBrakingPowerLimit, meanBrakingPowerUnit) = UnitGlobalization.ConvertValuesToOptimalUnit(meanBrakingPowerActualValue, ratedPower, UnitGroupId.Power);
                (maxBrakingPower, maxBrakingPowerLimit, maxBrakingPowerUnit)    = UnitGlobalization.ConvertValuesToOptimalUnit(maxBrakingPowerActual, maxBrakingPowerFromResistor, UnitGroupId.Power);

                if (status?.BrakingResistor != null)
                {
                    meanBrakingPowerImage = ImageProvider.GetDimensioningIcon4Result(status.BrakingResistor.Ok_MeanBrakingPower);
                    maxBrakingPowerImage  = ImageProvider.GetDimensioningIcon4Result(status.BrakingResistor.Ok_MaxBrakingPower);
                }
            }
        }

        // Labels are translated even when pending or in error, so the six rows always have
        // captions.
        var meanPowerText = Globalization.GetTranslatedText("ID_BrakingResistor_LoadCycleDuration", Globalization.GetCurrentCulture(), false);
        var dutyCycleText = Globalization.GetTranslatedText("ID_BrakingResistor_LoadRegenerativeDutyCycle", Globalization.GetCurrentCulture(), false);
        var dutyCycleTooltip = Globalization.GetTranslatedText("ID_BrakingResistor_LoadRegenerativeDutyCycle_Tooltip", Globalization.GetCurrentCulture(), false);
        var powerText = Globalization.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower", Globalization.GetCurrentCulture(), false);
        var powerTextTooltip = Globalization.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower_Tooltip", Globalization.GetCurrentCulture(), false);
        var meanBrakingPowerText = Globalization.GetTranslatedText("ID_BrakingResistor_MeanBrakingPower", Globalization.GetCurrentCulture(), false);
        var maxBrakingPowerText = Globalization.GetTranslatedText("ID_BrakingResistor_MaxBrakingPower", Globalization.GetCurrentCulture(), false);
        var ratedPowerText = Globalization.GetTranslatedText("ID_BrakingResistor_EnergyUtilization", Globalization.GetCurrentCulture(), false);

        // Braking power labels may contain <sub> markup. It is split here so the caption can show
        // the prefix, the subscript and the suffix separately.
        SplitSubScriptedText(meanBrakingPowerText, out var previousMeanBrakingPowerText, out var meanBrakingPowerSubscript, out var suffixMeanBrakingPowerText);
        SplitSubScriptedText(maxBrakingPowerText, out var previousMaxBrakingPowerText, out var maxBrakingPowerSubscript, out var suffixMaxBrakingPowerText);

        // The mean-row flag holds when resistor data exists or details are expanded, and the
        // max-row flag when chopper data exists or details are expanded. The mean braking power
        // row uses either flag, and the utilization row uses the resistor flag, in the argument
        // position that other rows use for visibility.
        var isMeanBrakingPowerDerated = brakingResistorAdjustedData != null || showDetails;
        var isMaxBrakingPowerDerated = brakingChopperAdjustedData != null || showDetails;

        return new ObservableCollection<SuitabilityDetailModel>
        {
            new(meanPowerText, cycleDuration, string.Empty, cycleDurationUnit, null, IsPending, true),
            new(dutyCycleText, string.Empty, string.Empty , dutyCycle, string.Empty, dutyCycleUnit, null, IsPending, true, dutyCycleTooltip),
            new(powerText,     string.Empty, string.Empty , meanPower, string.Empty, meanPowerUnit, null, IsPending, true, powerTextTooltip),
            new(previousMaxBrakingPowerText,    maxBrakingPowerSubscript, suffixMaxBrakingPowerText, maxBrakingPower, maxBrakingPowerLimit, maxBrakingPowerUnit, maxBrakingPowerImage, IsPending, true, maxBrakingPowerTooltip, isMeanPowerDerated),
            new(previousMeanBrakingPowerText,  meanBrakingPowerSubscript,  suffixMeanBrakingPowerText, meanBrakingPower, meanBrakingPowerLimit, meanBrakingPowerUnit, meanBrakingPowerImage, IsPending, (isMaxBrakingPowerDerated || isMeanBrakingPowerDerated), string.Empty, isPowerDerated),
            new(ratedPowerText, constraint, constraintLimit, constraintUnit, constraintImage, IsPending, isMeanBrakingPowerDerated),
        };
    }

    /// <summary>
    /// Returns one cycle-time row for the braking chopper. When resistor dimensioning results exist
    /// but there is no chopper adjusted data, it returns an empty collection instead. The icon is
    /// always Irrelevant.
    /// </summary>
    public IEnumerable<SuitabilityDetailModel> GetBrakingChopperProductDetailsSuitabilityData(bool showBrakingResistorDetails)
    {
        var cycleText = string.Empty;
        var cycleTextValue = string.Empty;
        var cycleUnit = "ID_NotAvailable";
        var validationImage = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);

        if (!IsPending && !ErrorOccurred)
        {
            if (_detailsResult?.CompleteDimensioningData?.BrakingResistorDimensioningResults is not null)
            {
                var brakingChopperData = _detailsResult.CompleteDimensioningData?.BrakingChopperAdjustedData;
                if (brakingChopperData is null)
                {
                    return new ObservableCollection<SuitabilityDetailModel>();
                }

                (_ , cycleTextValue, cycleUnit) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(0), brakingChopperData.BrakingChopperCycleTime, UnitGroupId.Time);
            }
        }

        cycleText = Globalization.GetTranslatedText("Sizer_ID_BrakingChopper_CycleTime", Globalization.GetCurrentCulture(), false);

        // A missing details result or factor becomes 0, which counts as derated. Only a factor
        // equal to 1 clears the flag.
        var isDerated = !Compare.Double.IsEqual(_detailsResult?.CompleteDimensioningData.DeratingFactors.Factor4BrakingChopper ?? 0, 1.0);

        return new ObservableCollection<SuitabilityDetailModel>
        {
            new(cycleText, string.Empty, cycleTextValue, cycleUnit, validationImage, IsPending, showBrakingResistorDetails, isDerated),
        };
    }

    /// <summary>
    /// Returns resistance, strain period and cycle time rows, with icons that always stay
    /// Irrelevant. When resistor dimensioning results exist but no resistor adjusted data does, it
    /// returns an empty collection.
    /// </summary>
    public IEnumerable<SuitabilityDetailModel> GetBrakingResistorProductDetailsSuitabilityData(bool showBrakingResistorDetails)
    {
        var resistance = string.Empty;
        var resistanceUnit = "ID_NotAvailable";
        var validationImageResistance = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);

        var strainPeriod = string.Empty;
        var strainPeriodUnit = "ID_NotAvailable";
        var validationImageStrainPeriod = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);

        var cycleTime = string.Empty;
        var cycleTimeUnit = "ID_NotAvailable";
        var validationImageCycleTime = ImageProvider.GetDimensioningIcon4Result(ValidationResult.Irrelevant);

        if (!IsPending && !ErrorOccurred)
        {
            if (_detailsResult?.CompleteDimensioningData?.BrakingResistorDimensioningResults is not null)
            {
                if (_detailsResult.CompleteDimensioningData?.BrakingResistorAdjustedData is null)
                {
                    return new ObservableCollection<SuitabilityDetailModel>();
                }

                var brakingResistorData = _detailsResult.CompleteDimensioningData?.BrakingResistorAdjustedData;
                SZDouble resistanceActual = new(0);
                SZDouble strainPeriodActual = new(0);
                SZDouble cycleTimeActual = new(0);

                // This check always passes after the early return above, so the zero defaults are
                // never displayed from this path.
                if (brakingResistorData is not null)
                {
                    resistanceActual = brakingResistorData.Resistance;
                    strainPeriodActual = brakingResistorData.StrainPeriod;
                    cycleTimeActual = brakingResistorData.CycleTime;
                }

                // Resistance
                (_ , resistance, resistanceUnit) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(0), resistanceActual, UnitGroupId.Resistance);

                // Strain period
                (_, strainPeriod, strainPeriodUnit) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(0), strainPeriodActual, UnitGroupId.Time);

                // Cycle time
                (_, cycleTime, cycleTimeUnit) = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(0), cycleTimeActual, UnitGroupId.Time);
            }
        }

        var resistanceText = Globalization.GetTranslatedText("ID_BrakingResistor_OhmicResistance", Globalization.GetCurrentCulture(), false);
        var strainPeriodText = Globalization.GetTranslatedText("ID_BrakingResistor_LoadDuration", Globalization.GetCurrentCulture(), false);
        var cycleTimeText = Globalization.GetTranslatedText("ID_BrakingResistor_CycleTime", Globalization.GetCurrentCulture(), false);

        // The strain period label is split on its <sub> markup like the braking power labels, and
        // its value goes into the limit column.
        SplitSubScriptedText(strainPeriodText, out var previousStrainPeriodText, out var strainPeriodTextSubscript, out var suffixStrainPeriodText);

        return new ObservableCollection<SuitabilityDetailModel>
        {
            new(resistanceText,      string.Empty, resistance,  resistanceUnit,    validationImageResistance,  IsPending, showBrakingResistorDetails),
            new(previousStrainPeriodText, strainPeriodTextSubscript, suffixStrainPeriodText, string.Empty, strainPeriod, strainPeriodUnit, validationImageStrainPeriod, IsPending, showBrakingResistorDetails, string.Empty),
            new(cycleTimeText,       string.Empty, cycleTime,   cycleTimeUnit,     validationImageCycleTime,   IsPending, showBrakingResistorDetails),
        };
    }

    /// <summary>
    /// Returns two always-visible yes/no rows. The first says whether the catalog brake type
    /// dissipates through a brake resistor; the second says whether the dimensioning dissipates
    /// energy. A missing result reads as "no" for both.
    /// </summary>
    public IEnumerable<SuitabilityDetailModel> GetFrequencyConverterProductDetailsCapabilityData()
    {
        var regenerativeValue = _detailsResult?.CompleteDimensioningData?.RegenerativeEnergyData?.IsEnergyDissipation ?? false;
        var isRegenerative = Globalization.GetTranslatedText(regenerativeValue ? "ID_yes" : "ID_no", Globalization.GetCurrentCulture(), false);
        var isRegenerativeText = Globalization.GetTranslatedText( "ID_EnergyDissipation", Globalization.GetCurrentCulture(), false);

        var isRegenerativeValue = _detailsResult?.CatalogData?.RegenerativeBrake is TechnologyRegenerativeBrake.DissipateBrakeResistor;
        string isRegenerativeAsEquationSign = Globalization.GetTranslatedText(isRegenerativeValue ? "ID_yes" : "ID_no", Globalization.GetCurrentCulture(), false);
        var isRegenerativeAsEquationSignText = Globalization.GetTranslatedText( "ID_FrequencyConverter_IsRegenerative", Globalization.GetCurrentCulture(), false);

        return new ObservableCollection<SuitabilityDetailModel>
        {
            new(isRegenerativeAsEquationSignText, isRegenerativeAsEquationSign, string.Empty, string.Empty, null, IsPending, true),
            new(isRegenerativeText, isRegenerative, string.Empty, string.Empty, null, IsPending, true),
        };
    }

    /// <summary>
    /// Row order: optional continuous output frequency, output frequency at maximum speed,
    /// motor-side permissible pulse frequency, minimum required pulse frequency, user requirement,
    /// then the catalog pulse frequency row.
    /// </summary>
    public IEnumerable<SuitabilityDetailModel> GetFrequencyData()
    {
        var details = new List<SuitabilityDetailModel>();

        if (_isExtraLowVoltageSupplySystem)
        {
            return details;
        }

        if (!IsPending && !ErrorOccurred)
        {
            if (_detailsResult?.ProductAvailableInDatabase == true)
            {
                if (_detailsResult.Frequencies?.OutputFrequencyContinuous != null) // only converters for synchronous motors have continuous outputFrequency
                {
                    details.Add(GetModelForOutputFrequency("ID_OutputFrequencyAtContinuous",
                       _detailsResult.Frequencies.OutputFrequencyContinuous,
                       _detailsResult.CatalogData.MaxOutputFrequency,
                       _detailsResult.CompleteDimensioningData.ConverterPulseFrequencyData?.PulseFrequencyCatalogData?.MaxOutputFrequency,
                       UnitId.Hertz0dp,
                       _detailsResult.CompleteDimensioningData.DimensioningStatus.Load.Ok_Converter_OutputFrequencyContinuous,
                       _detailsResult.CompleteDimensioningData.DeratingFactors.Reason.HasFlag(DeratingReason.OutputFrequency),
                       _detailsResult.CompleteDimensioningData.AdjustedData?.IsOutputFrequencyAdjusted ?? false,
                       _isMotorSelected));
                }

                // Unlike the continuous row, this row is never marked derated from the derating
                // reasons, because false is passed.
                details.Add(GetModelForOutputFrequency("ID_OutputFrequencyAtMaxSpeed",
                 _detailsResult.Frequencies.OutputFrequencyMax,
                 _detailsResult.CatalogData.MaxOutputFrequency,
                 _detailsResult.CompleteDimensioningData.ConverterPulseFrequencyData?.PulseFrequencyCatalogData?.MaxOutputFrequency,
                 UnitId.Hertz0dp,
                 _detailsResult.CompleteDimensioningData.DimensioningStatus.Load.Ok_Converter_MaxOutputFrequency,
                 false,
                 _detailsResult.CompleteDimensioningData.AdjustedData?.IsOutputFrequencyAdjusted ?? false,
                 _isMotorSelected));

                // These two informational rows have no limit and always use an Irrelevant status,
                // with three-decimal hertz.
                details.Add(GetModelForFrequencyData("ID_PermissiblePulseFrequencyFromMotorSide", _detailsResult.Frequencies.MinimumPermissiblePulseFrequency, null, UnitId.Hertz3dp, ValidationResult.Irrelevant, _isMotorSelected, true));
                details.Add(GetModelForFrequencyData("ID_FrequencyConverter_MinimumRequiredPulseFrequency", _detailsResult.Frequencies.MinimumRequiredPulseFrequency,null, UnitId.Hertz3dp, ValidationResult.Irrelevant, _isMotorSelected, true));

                // A null or zero selected pulse frequency means the user set no requirement, so
                // the row shows the translated "Any" text instead of a number.
                if (_detailsResult.Frequencies.SelectedPulseFrequency is null || Compare.Double.IsEqual((double)_detailsResult.Frequencies.SelectedPulseFrequency, 0.0))
                {
                    details.Add(GetModelForFrequencyData("ID_UserRequirements", Globalization.GetTranslatedText("ID_Any", Globalization.GetCurrentCulture(), true), ValidationResult.Irrelevant, true));
                }
                else
                {
                    details.Add(GetModelForFrequencyData("ID_UserRequirements", _detailsResult.Frequencies.SelectedPulseFrequency, null, UnitId.Hertz3dp, ValidationResult.Irrelevant, null, true));
                }

                // If the status is not a FreqConvDimensioningStatus, the pulse frequency check
                // falls back to Irrelevant. The row is marked derated when the derating reasons
                // include PulseFrequency.
                details.Add(GetModelForPulseFrequency(_detailsResult.CatalogData.PulseFrequency?.Value,
                       _detailsResult.CatalogData.PulseFrequencyLimits,
                       _detailsResult.CompleteDimensioningData.ConverterPulseFrequencyData,
                       (_detailsResult.CompleteDimensioningData.DimensioningStatus as FreqConvDimensioningStatus)?.Ok_PulseFrequency ?? ValidationResult.Irrelevant,
                       _detailsResult.CompleteDimensioningData.DeratingFactors.Reason.HasFlag(DeratingReason.PulseFrequency)));
            }
        }

        return details;
    }

    /// <summary>
    /// Splits a label around its first &lt;sub&gt;...&lt;/sub&gt; pair. For example,
    /// "P&lt;sub&gt;max&lt;/sub&gt; cont" gives text "P", subscript "max" and suffix " cont". Null
    /// input leaves all three outputs null.
    /// </summary>
    private void SplitSubScriptedText(string inputText, out string text, out string subscript, out string suffix)
    {
        text = null;
        subscript = null;
        suffix = null;

        const string subStart = "<sub>";
        const string subEnd = "</sub>";

        if (inputText is null)
        {
            return;
        }

        var subStartIndex = inputText.IndexOf(subStart, StringComparison.InvariantCulture);

        // With no <sub> tag the whole input becomes the text, and the subscript and suffix stay
        // null.
        if (subStartIndex < 0)
        {
            text = inputText;
        }
        else
        {
            text = inputText.Substring(0, subStartIndex);
            var subEndIndex = inputText.IndexOf(subEnd, StringComparison.InvariantCulture);

            // Without a closing tag only the prefix before <sub> is kept, and the subscript and
            // suffix stay null.
            if (subEndIndex > 0)
            {
                subStartIndex += subStart.Length;
                var subEndLength = subEndIndex - subStartIndex;
                subscript = inputText.Substring(subStartIndex ,subEndLength);
                var suffixStart = subEndIndex + subEnd.Length;

                // If </sub> ends the string the suffix stays null rather than empty.
                if (suffixStart < inputText.Length)
                {
                    suffix = inputText.Substring(suffixStart);
                }
            }
        }
    }
}
