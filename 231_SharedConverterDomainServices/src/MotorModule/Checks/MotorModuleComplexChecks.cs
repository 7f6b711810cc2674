/*
 * Runs the full dimensioning check of a motor module against its load. It derives ambient limits
 * and derating factors from the product's derating curves, adjusts the catalog ratings, and
 * computes the currents the load demands against those derated ratings. It then checks load and
 * overload, ambient conditions, pulse frequency, the selected series and maximum motor speed. The
 * checks read inputs held by the base class, set through the constructor, plus the product data in
 * a private field. Their results are merged into one DimensioningStatus and returned together with
 * the adjusted data.
 */
using System;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.Checks;
using Shared.Converter.DomainServices.Common.CurrentCalculation;
using Shared.Converter.DomainServices.Common.Derating;
using Shared.Converter.DomainServices.Common.OverloadCalculation;
using Shared.Converter.DomainServices.Common.ValidationChecks;
using Shared.Converter.DomainServices.FrequencyConverter.Checks;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.MotorModule.Checks;

public class MotorModuleComplexChecks : CommonComplexChecks
{
    private readonly MotorModuleProductData _motorModuleProductData;
    /// <summary>
    /// This fixed value is passed as an SZDouble to the current calculation; it is public, so other
    /// code can read it.
    /// </summary>
    public const double ThermalTimeConstant = 300.0;

    public MotorModuleComplexChecks(
        MotorModuleProductData motorModuleProductData,
        PowerStackData powerStackData,
        MotorCurrentsForConverterDimensioning motorCurrents,
        SimpleLoadCurrents simpleLoadCurrents,
        PowerCourse powerCourse,
        bool considerOptions,
        MotorModulePortfolioSelectionSettings portfolioSelectionSettings,
        ConverterPulseFrequencyData pulseFrequencyData,
        Frequencies frequencies,
        SZDouble? maxOutputFrequencyLimitFromOptions,
        bool isVpmSelected,
        MotorMaxSpeedDataForConverterDimensioning motorMaxSpeedData,
        int? selectedPulseFrequency,
        DimensioningSpecifications dimensioningSpecifications,
        LowOutputFrequencyAndIgbtData lowOutputFrequencyAndIgbtData,
        bool isSynchronousMotor
    )
        : base(motorCurrents, simpleLoadCurrents, powerCourse, considerOptions, portfolioSelectionSettings,
            pulseFrequencyData, frequencies, maxOutputFrequencyLimitFromOptions, isVpmSelected, motorMaxSpeedData,
            selectedPulseFrequency, dimensioningSpecifications, lowOutputFrequencyAndIgbtData,
            powerStackData, isSynchronousMotor
        )
    {
        _motorModuleProductData = motorModuleProductData;
    }

    public CompleteDimensioningData CalculateConverterData()
    {
        // A product without derating curve data passes null for the ambient factor curve here.
        var ambientConditionLimits = ConverterDerating.GetAmbientConditionLimits(
            _motorModuleProductData.DeratingCurveData?.AmbientConditionFactorCurrent,
            PortfolioSelectionSettings.AmbientConditions
        );

        // The limits just derived become the constraints, so the ambient conditions are checked
        // against this product's own altitude and temperature limits; the cooling method is passed
        // as UNKNOWN.
        var dimensioningStatusEnvironment = CheckAmbientConditions.Check(
            PortfolioSelectionSettings.AmbientConditions, new EnvironmentalConstraints(
                maxAltitude: new SZDouble(ambientConditionLimits.InstallationAltitudeLimit),
                maxAmbientTemperature: new SZDouble(ambientConditionLimits.AmbientTemperatureLimit)
            ),
            CoolingMethod.UNKNOWN
        );

        // The pulse frequency is always checked as a low-voltage supply system. Missing
        // pulse-frequency data reaches the check as null.
        var dimensioningStatusPulseFrequency =
            CommonValidationChecks.CheckPulseFrequency(isLowVoltageSupplySystem: true, PulseFrequencyData?.PulseFrequencyCatalogData,
                PulseFrequencyData?.PulseFrequencyLimits);

        var dimensioningStatusPortfolioSettings = PortfolioSelectionSettingsChecks.CheckAgainstAllPortfolioSettings(_motorModuleProductData,
            PortfolioSelectionSettings);

        // The settings must be MotorModulePortfolioSelectionSettings, or the cast throws. The base
        // current is the rated current without overload when present, otherwise the plain rated
        // current; CalculateAdjustedData below uses the same fallback, so both steps start from
        // the same value.
        var deratingFactors = ConverterDerating.GetDeratingFactors(
            _motorModuleProductData.DeratingCurveData,
            PortfolioSelectionSettings.AmbientConditions,
            ((MotorModulePortfolioSelectionSettings)PortfolioSelectionSettings).SupplyVoltage,
            DimensioningSpecifications,
            LowOutputFrequencyAndIgbtData?.IgbtDeratingCurves,
            MotorCurrents,
            PulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency.Value,
            (double?)(_motorModuleProductData.ElectricalData.RatedCurrentWoOverload ?? _motorModuleProductData.ElectricalData.RatedCurrent)
        );

        // Scales the catalog ratings by the derating factors and caps them by the catalog and
        // option output-frequency limits. The returned reason is appended to the derating factors,
        // so the result records why the ratings changed.
        var (adjustedData, reasonForAdjusting) = ConverterDerating.CalculateAdjustedData(
            _motorModuleProductData.ElectricalData.RatedCurrentWoOverload ?? _motorModuleProductData.ElectricalData.RatedCurrent,
            _motorModuleProductData.ElectricalData.RatedPower,
            _motorModuleProductData.ElectricalData.MaxCurrent,
            null,
            _motorModuleProductData.ElectricalData.LowOverloadCurrent,
            _motorModuleProductData.ElectricalData.HighOverloadCurrent,
            deratingFactors,
            PulseFrequencyData?.PulseFrequencyCatalogData?.MaxOutputFrequency,
            MaxOutputFrequencyLimitFromOptions,
            _motorModuleProductData.GeneralData.TypeOfConstruction,
            DimensioningSpecifications
        );
        deratingFactors = deratingFactors.ExtendDeratingReason(reasonForAdjusting);

        // A catalog pulse frequency takes precedence; SelectedPulseFrequency, which may be null,
        // is used only when the catalog value is absent.
        var usedPulseFrequency = PulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency == null
            ? SelectedPulseFrequency
            : Convert.ToInt32(PulseFrequencyData.PulseFrequencyCatalogData.PulseFrequency.Value);

        // Load currents are computed against the adjusted rated and max currents, so the load
        // checks below compare the load with derated capability. Any further derating reason is
        // appended to the factors as well.
        var (adjustedCurrents, deratingReason, motorFrequencyLimited) = ConverterCurrentCalculator.CalculateCurrents(
            MotorCurrents,
            DimensioningSpecifications,
            LowOutputFrequencyAndIgbtData,
            SimpleLoadCurrents,
            Frequencies.OutputFrequencyContinuous,
            adjustedData.AdjustedRatedCurrent,
            adjustedData.AdjustedMaxCurrent,
            new SZDouble(ThermalTimeConstant),
            usedPulseFrequency,
            IsSynchronousMotor
        );
        deratingFactors = deratingFactors.ExtendDeratingReason(deratingReason);

        // Overload limits use a separate set of derating factors built in
        // CreateConverterOverloadCalculator.
        var converterOverloadCalculator = CreateConverterOverloadCalculator();

        // Its load status goes into the DimensioningStatus, and its continuous and overload
        // results go into the returned data.
        var loadRequirements = CheckLoadRequirements(
            false,
            adjustedCurrents,
            converterOverloadCalculator,
            adjustedData,
            true
        );

        var maxMaxMotorSpeedData = CalculateMaxMaxMotorSpeedData();
        // The check uses the product's maximum DC-link voltage, with null-conditional access in
        // case electrical data is missing.
        var dimensioningStatusMaxMotorSpeed = VpmChecks.CheckMotorVpmAndMaxMotorSpeed(
            _motorModuleProductData?.ElectricalData?.MaxDCLinkVoltage, IsVpmSelected, MotorMaxSpeedData,
            ConsiderOptions
        );

        // When MotorCurrents is null this status is Irrelevant; otherwise it is set to Ok without
        // any further check.
        var loadForSimpleLoadTypes = MotorCurrents == null ? ValidationResult.Irrelevant : ValidationResult.Ok;
        var dimensioningStatus = new DimensioningStatus(
            loadRequirements.DimensioningStatusLoad,
            ValidationResult.Ok,
            dimensioningStatusPulseFrequency,
            dimensioningStatusPortfolioSettings,
            dimensioningStatusEnvironment,
            dimensioningStatusMaxMotorSpeed,
            loadForSimpleLoadTypes,
            ValidationResult.Irrelevant);

        // Builds a reduced pulse-frequency result from the catalog value and the available
        // frequencies; either may be null.
        var pulseFrequencyForResult = new PulseFrequencyData(PulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency.Value,
            PulseFrequencyData?.AvailablePulseFrequencies);
        var frequenciesForResult = Frequencies;
        // Leaves Frequencies untouched and builds a new instance from its values, with
        // motorFrequencyLimited taking the place that OutputFrequencyContinuous would otherwise
        // fill.
        if (motorFrequencyLimited != null)
        {
            frequenciesForResult = new Frequencies(Frequencies.OutputFrequencyMax, motorFrequencyLimited, Frequencies.MinimumPermissiblePulseFrequency,
                Frequencies.MinimumRequiredPulseFrequency, Frequencies.SelectedPulseFrequency);
        }

        // Both the full PulseFrequencyData and the reduced pulseFrequencyForResult are returned.
        return new CompleteDimensioningData(
            dimensioningStatus,
            loadRequirements.DimensioningResults,
            loadRequirements.DimensioningResultsOverload,
            adjustedData,
            adjustedCurrents,
            ambientConditionLimits,
            frequenciesForResult,
            PulseFrequencyData,
            maxMaxMotorSpeedData,
            deratingFactors,
            pulseFrequencyForResult
        );
    }

    private MaxMotorSpeedData CalculateMaxMaxMotorSpeedData()
    {
        // A null MotorMaxSpeedData counts as not synchronous, so the result carries no speed
        // values.
        if (!(MotorMaxSpeedData?.IsSynchMotor ?? false))
        {
            return new MaxMotorSpeedData(false, null, null, null);
        }

        var maxMotorSpeedFromLoadAndBraking = MotorMaxSpeedData?.MaxMotorSpeedFromLoadAndBraking;
        // Returns the option-based speed limit and the frame limit. Both are built from the same
        // inputs as the VPM check in CalculateConverterData.
        var (maxSpeedLimitedByOptions, maxSpeedLimitForFrame) = VpmChecks.GetMaxSpeedLimit(_motorModuleProductData?.ElectricalData?.MaxDCLinkVoltage, IsVpmSelected, MotorMaxSpeedData,
            ConsiderOptions);

        return new MaxMotorSpeedData(MotorMaxSpeedData.IsSynchMotor, maxMotorSpeedFromLoadAndBraking, maxSpeedLimitedByOptions,
            maxSpeedLimitForFrame);
    }

    private ConverterOverloadCalculator CreateConverterOverloadCalculator()
    {
        // Unlike the continuous current calculation, which prefers the catalog pulse frequency,
        // the overload derating always uses SelectedPulseFrequency.
        var dcLinkVoltage = ((MotorModulePortfolioSelectionSettings)PortfolioSelectionSettings).DcLinkVoltage;
        var deratingFactorsOverload = ConverterDerating.GetDeratingOverloadFactors(PowerStackData, PortfolioSelectionSettings.AmbientConditions.AmbientTemperature, dcLinkVoltage,
            SelectedPulseFrequency);

        // When MotorCurrents is null, the calculator receives a null current course.
        return new ConverterOverloadCalculator(MotorCurrents?.CurrentCourse, PowerStackData, deratingFactorsOverload);
    }
}
