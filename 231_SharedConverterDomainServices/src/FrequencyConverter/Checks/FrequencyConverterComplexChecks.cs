/*
 * Checks one frequency converter candidate against the motor, load and site settings, and collects
 * the results into a FreqConvCompleteDimensioningData. The constructor keeps the
 * converter-specific inputs and passes the shared ones to CommonComplexChecks.
 * CalculateConverterData first gathers separate validation ratings: ambient, mains voltage,
 * constraints, reluctance support, pulse frequency, installation and portfolio settings. It then
 * builds derating options, adjusted converter and braking data, converter currents and overload
 * results. The derating options are extended twice, once from the adjusted-data step and once from
 * the current calculation, so later steps depend on the order of these calls.
 */
using System;
using System.Collections.Generic;

using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.Checks;
using Shared.Converter.DomainServices.Common.CurrentCalculation;
using Shared.Converter.DomainServices.Common.Derating;
using Shared.Converter.DomainServices.Common.OverloadCalculation;
using Shared.Converter.DomainServices.Common.ValidationChecks;
using Shared.Converter.DomainServices.Common.VoltageCalculation;
using Shared.Converter.DomainServices.FrequencyConverter.BrakingResistorCalculation;
using Shared.Converter.DomainServices.FrequencyConverter.RegenerativeEnergyCalculation;
using Shared.Converter.DomainServices.FrequencyConverter.ValidationChecks;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;

using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.FrequencyConverter.Checks;

/// <summary>
/// Adds frequency-converter data to the common complex checks: product data, motor combination
/// lists, braking resistor inputs and the reluctance, alien-motor and low-voltage flags.
/// </summary>
public class FrequencyConverterComplexChecks : CommonComplexChecks
{
    /// <summary>
    /// Catalog data of the converter under test; the constructor rejects null, so later member
    /// access needs no null check on this field itself.
    /// </summary>
    private readonly FreqConvProductData _freqConvProductData;

    /// <summary>
    /// When set, the reluctance rated current replaces the normal rated current in derating, and
    /// reluctance support is checked.
    /// </summary>
    private readonly bool _is4ReluctanceSystem;

    private readonly MotorDataForFreqConvDimensioning _motorData;

    /// <summary>
    /// Motor and converter pairings passed unchanged to the constraints check.
    /// </summary>
    private readonly List<MotorFreqConvCombinationData> _allowedMotorFreqConvCombinations;

    private readonly List<MotorConverterConfCombination> _configCombinationConstraints;

    /// <summary>
    /// May hold null sub-objects; every use goes through null-conditional access with defaults.
    /// </summary>
    private readonly FreqConvBrakingResistorDimensioningData _brakingResistorDimensioningData;

    private readonly IFreqConvValidationChecks _validationChecks;

    private readonly bool _isAlienMotor;

    /// <summary>
    /// Computed once in the constructor from the portfolio motor solution. The voltage and
    /// pulse-frequency checks receive it directly, and the load check receives it negated.
    /// </summary>
    private readonly bool _isLowVoltageSupplySystem;


    /// <summary>
    /// Most parameters go straight to the base class. Only the converter-specific ones are stored
    /// here, and freqConvProductData is the only one checked for null.
    /// </summary>
    public FrequencyConverterComplexChecks(
        IFreqConvValidationChecks validationChecks,
        FreqConvProductData? freqConvProductData,
        PowerStackData powerStackData,
        bool is4ReluctanceSystem,
        SZDouble? maxOutputFrequencyLimitFromOption,
        ConverterPulseFrequencyData? pulseFrequencyData,
        Frequencies frequencies,
        MotorDataForFreqConvDimensioning motorData,
        List<MotorFreqConvCombinationData> allowedMotorFreqConvCombinations,
        List<MotorConverterConfCombination> configCombinationConstraints,
        FreqConvPortfolioSelectionSettings portfolioSelectionSettings,
        MotorCurrentsForConverterDimensioning motorCurrents,
        SimpleLoadCurrents simpleLoadCurrents,
        PowerCourse powerCourse,
        FreqConvBrakingResistorDimensioningData brakingResistorDimensioningData,
        bool isVpmSelected,
        MotorMaxSpeedDataForConverterDimensioning? motorMaxSpeedData,
        int? selectedPulseFrequency,
        DimensioningSpecifications dimensioningSpecifications,
        LowOutputFrequencyAndIgbtData? lowOutputFrequencyAndIgbtData,
        bool considerOptions,
        bool isAlienMotor,
        bool isSynchronousMotor) : base(
        motorCurrents,
        simpleLoadCurrents,
        powerCourse,
        considerOptions,
        portfolioSelectionSettings,
        pulseFrequencyData,
        frequencies,
        maxOutputFrequencyLimitFromOption,
        isVpmSelected,
        motorMaxSpeedData,
        selectedPulseFrequency,
        dimensioningSpecifications,
        lowOutputFrequencyAndIgbtData,
        powerStackData,
        isSynchronousMotor)
    {
        _validationChecks = validationChecks;
        // A null product data argument stops construction with ArgumentNullException, before any
        // field that depends on it is set.
        _freqConvProductData = freqConvProductData ?? throw new ArgumentNullException("We expect freqConvProductData, but it is null");
        _is4ReluctanceSystem = is4ReluctanceSystem;
        _motorData = motorData;
        _allowedMotorFreqConvCombinations = allowedMotorFreqConvCombinations;
        _configCombinationConstraints = configCombinationConstraints;
        _brakingResistorDimensioningData = brakingResistorDimensioningData;
        _isAlienMotor = isAlienMotor;
        // Reads PortfolioSelectionSettings from the base class, which the base constructor has
        // already filled at this point.
        _isLowVoltageSupplySystem = PortfolioSelectionSettings.MotorSolution.IsLowVoltage();
    }

    /// <summary>
    /// Runs every check in sequence and returns the combined status together with the derated and
    /// calculated data. It throws if the derated converter data cannot be produced.
    /// </summary>
    public FreqConvCompleteDimensioningData CalculateConverterData()
    {
        // A missing derating curve passes null for the ambient factor curve. The returned limits
        // are used both for the ambient check and in the result.
        var ambientConditionLimits = ConverterDerating.GetAmbientConditionLimits(_freqConvProductData.DeratingCurveData?.AmbientConditionFactorCurrent, PortfolioSelectionSettings.AmbientConditions);
        // The ambient settings are compared with the altitude and temperature limits just derived,
        // with the cooling method also taken into account.
        var ambientConditionRating = Common.ValidationChecks.CheckAmbientConditions.Check(PortfolioSelectionSettings.AmbientConditions, new EnvironmentalConstraints(new SZDouble(ambientConditionLimits.InstallationAltitudeLimit), new SZDouble(ambientConditionLimits.AmbientTemperatureLimit)), _freqConvProductData.GeneralData.CoolingMethod);

        // Add mains conformity validation
        var powerRating = CheckVoltageRequirements.Check(_isLowVoltageSupplySystem, PortfolioSelectionSettings.ConverterVoltageData, _freqConvProductData.EnvironmentalConstraints, _freqConvProductData.ElectricalData.MainsFrequency);

        // Add constraints validation
        var constraints = _validationChecks.CheckConstraints(_freqConvProductData, _motorData, _allowedMotorFreqConvCombinations, _configCombinationConstraints, _is4ReluctanceSystem, _isAlienMotor);

        // Add is4ReluctanceSystem supported validation
        var reluctanceSupport = _validationChecks.CheckReluctanceSupport(_freqConvProductData, _is4ReluctanceSystem);

        // Do common pf checks
        var pulseFrequencyRating = CommonValidationChecks.CheckPulseFrequency(_isLowVoltageSupplySystem, PulseFrequencyData?.PulseFrequencyCatalogData, PulseFrequencyData?.PulseFrequencyLimits);

        // The portfolio settings are cast to the frequency-converter type, so this method expects
        // FreqConvPortfolioSelectionSettings in the base property.
        var installationRating = CommonValidationChecks.CheckInstallation(_freqConvProductData, (FreqConvPortfolioSelectionSettings)PortfolioSelectionSettings);

        // The portfolio settings check is told whether the installation check failed with Error.
        var portfolioSettingsCheck = PortfolioSelectionSettingsChecks.CheckAgainstAllPortfolioSettings(_freqConvProductData, (FreqConvPortfolioSelectionSettings)PortfolioSelectionSettings, installationRating == ValidationResult.Error);

        // Calculate possible derating factors
        var conditionalLoadRequirements = ValidationResult.Ok;

        // Combines the derating curves, ambient conditions, supply voltage, IGBT curves, motor
        // currents, catalog pulse frequency, rated current and power derating factor into one set
        // of derating options. PermanentlyDivergentSupplyVoltage and RatedCurrent are read with
        // .Value.
        var deratingOptions = ConverterDerating.GetDeratingFactors(_freqConvProductData.DeratingCurveData, PortfolioSelectionSettings.AmbientConditions, PortfolioSelectionSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage.Value, DimensioningSpecifications,
                                                                   LowOutputFrequencyAndIgbtData?.IgbtDeratingCurves, MotorCurrents, PulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency.Value, _freqConvProductData.ElectricalData.RatedCurrent.Value,
                                                                   _freqConvProductData.GeneralData.PowerDeratingFactor?.Value);

        // High Load Check
        if (deratingOptions.IsFactorRestricted)
        {
            // A restricted factor only lowers the conditional load rating to Warning. Otherwise it
            // stays Ok.
            conditionalLoadRequirements = ValidationResult.Warning;
        }

        // Falls back to zero when the product has no reluctance rated current. A reluctance system
        // on such a product is then derated from a rated current of 0.
        var is4ReluctanceSystemRatedCurrent = new SZDouble(0);

        if (_freqConvProductData.ElectricalData.RatedCurrent4ReluctanceSystem != null)
        {
            // Only used when _is4ReluctanceSystem is true.
            is4ReluctanceSystemRatedCurrent = _freqConvProductData.ElectricalData.RatedCurrent4ReluctanceSystem.Value;
        }

        // Calculate adjusted data with derating
        var (converterAdjustedData, extendedDeratingReason) = ConverterDerating.CalculateAdjustedData(
            _is4ReluctanceSystem ? is4ReluctanceSystemRatedCurrent : _freqConvProductData.ElectricalData.RatedCurrent,
            _freqConvProductData.ElectricalData.RatedPower,
            _freqConvProductData.ElectricalData.MaxCurrent,
            _freqConvProductData.ElectricalData.MaxRegenerativeCurrent,
            _freqConvProductData.ElectricalData.LowOverloadCurrent,
            _freqConvProductData.ElectricalData.HighOverloadCurrent,
            deratingOptions,
            PulseFrequencyData?.PulseFrequencyCatalogData?.MaxOutputFrequency,
            MaxOutputFrequencyLimitFromOptions,
            _freqConvProductData.GeneralData.TypeOfConstruction,
            DimensioningSpecifications);

        // Adjusted data is required by the current calculation and the overload check below, so a
        // null result ends the whole calculation.
        if (converterAdjustedData == null)
        {
            throw new ArgumentNullException("We expect ConverterAdjustedData, but it is null");
        }

        // ExtendDeratingReason returns the updated options. The reassignment is what keeps the
        // added reason for the braking steps and the final result.
        deratingOptions = deratingOptions.ExtendDeratingReason(extendedDeratingReason!);

        // Braking resistor and chopper limits are derated with the same options as the converter.
        // Missing dimensioning data passes null.
        var brakingResistorAdjustedData = ConverterDerating.CalculateBrakingResistorAdjustedData(_brakingResistorDimensioningData?.BrakingResistorData, deratingOptions);
        // Regenerative energy comes from the motor power course and the electrical brake peak
        // power, which defaults to 0 when absent.
        var regenerativeEnergyData = RegenerativeEnergyCalculator.RegenerativeEnergyCalculation(_brakingResistorDimensioningData?.PowerDataForBrakingResistorDimensioning?.PowerOnMotor, _brakingResistorDimensioningData?.ElectricalBrakePeakPower ?? 0);
        var brakingChopperAdjustedData = ConverterDerating.CalculateBrakingChopperAdjustedData(_brakingResistorDimensioningData?.BrakingChopperData, deratingOptions);

        // Uses the derated resistor and chopper data, not the raw catalog entries.
        var brakingResistorDimensioningResults = GetBrakingResistorDimensioningResults(brakingResistorAdjustedData, brakingChopperAdjustedData);

        // Sets the electrical brake peak power after the calculator returns, so it holds the raw
        // input value, possibly null.
        brakingResistorDimensioningResults.MaximumBrakingPowerFromElectricalBrake = _brakingResistorDimensioningData?.ElectricalBrakePeakPower;

        // Without dimensioning data, the check runs as a BrakingResistor validation with no custom
        // resistor selected.
        var brakingResistorValidationResult = _validationChecks.CheckBrakingResistorRequirements(brakingResistorDimensioningResults, brakingResistorAdjustedData, brakingChopperAdjustedData, regenerativeEnergyData,
                                                                                                 _brakingResistorDimensioningData?.BrakingResistorValidationType ?? BrakingResistorValidationType.BrakingResistor,
                                                                                                 _brakingResistorDimensioningData?.IsCustomBrakingResistorSelected ?? false);

        // True only when the portfolio lists FeedbackMainSupply as its regenerative brake. Missing
        // portfolio data gives false.
        var isRegenerativeBrakeAvailable = _freqConvProductData.PortfolioData?.RegenerativeBrake is TechnologyRegenerativeBrake.FeedbackMainSupply;
        // The energy check weighs regenerative energy against mains feedback and whether a brake
        // resistor is configured, which defaults to false.
        var energyDissipationRequirements = _validationChecks.CheckEnergyDissipationRequirements(regenerativeEnergyData, isRegenerativeBrakeAvailable, _brakingResistorDimensioningData?.IsBrakeResistorConfigured ?? false);

        // Compares the maximum DC link voltage with the VPM selection and the motor maximum speed
        // data.
        var caseVpmSetting = VpmChecks.CheckMotorVpmAndMaxMotorSpeed(_freqConvProductData.ElectricalData?.MaxDCLinkVoltage, IsVpmSelected, MotorMaxSpeedData, ConsiderOptions);

        // Only the ambient, power and constraints ratings decide whether the load calculation is
        // meaningful. The flag is passed on to CheckLoadRequirements.
        var isCalculable = FreqConvDimensioningStatus.IsCalculable(ambientConditionRating, powerRating, constraints);
        // The catalog pulse frequency wins over the requested one. For example, a catalog value of
        // 4.0 gives 4. Convert.ToInt32 rounds halves to even, so 2.5 gives 2. Without a catalog
        // value, SelectedPulseFrequency is used and may be null.
        var selectedFrequency = PulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency == null
            ? SelectedPulseFrequency
            : Convert.ToInt32(PulseFrequencyData.PulseFrequencyCatalogData.PulseFrequency.Value);

        // Currents are calculated against the derated rated and maximum current, the thermal time
        // constant and the pulse frequency chosen above.
        var currentCalculationResult = ConverterCurrentCalculator.CalculateCurrents(
            MotorCurrents,
            DimensioningSpecifications,
            LowOutputFrequencyAndIgbtData,
            SimpleLoadCurrents,
            Frequencies.OutputFrequencyContinuous,
            converterAdjustedData.AdjustedRatedCurrent,
            converterAdjustedData.AdjustedMaxCurrent,
            _freqConvProductData.EnvironmentalConstraints.ThermalTimeConstant,
            selectedFrequency,
            IsSynchronousMotor);

        // The tuple holds the converter currents, another derating reason and an optional best
        // speed-control solution.
        var converterCurrentsData = currentCalculationResult.Item1;
        extendedDeratingReason = currentCalculationResult.Item2;
        var bestSolutionInSpeedControl = currentCalculationResult.Item3;

        // Second extension of the derating reasons. It must follow the current calculation and
        // come before the options are returned.
        deratingOptions = deratingOptions.ExtendDeratingReason(extendedDeratingReason);

        // Built after the derating steps; its factors use the base SelectedPulseFrequency, not
        // selectedFrequency.
        var overloadCalculator = CreateConverterOverloadCalculator();

        // The load check receives the negated low-voltage flag along with the currents, overload
        // calculator, derated data and the calculable flag.
        var loadRequirements = CheckLoadRequirements(!_isLowVoltageSupplySystem, converterCurrentsData, overloadCalculator, converterAdjustedData, isCalculable);

        // Collects every rating calculated above into a single status, in the order the
        // constructor expects.
        var dimensioningStatus = new FreqConvDimensioningStatus(ambientConditionRating,
                                                                powerRating,
                                                                constraints,
                                                                loadRequirements.DimensioningStatusLoad,
                                                                pulseFrequencyRating,
                                                                portfolioSettingsCheck,
                                                                brakingResistorValidationResult,
                                                                ValidationResult.Ok, // Braking chopper is always Ok because we use a braking resistor together with a braking chopper
                                                                energyDissipationRequirements,
                                                                conditionalLoadRequirements,
                                                                caseVpmSetting,
                                                                reluctanceSupport,
                                                                installationRating
        );

        (double? MaxSpeedExceeded1, double? MaxSpeedExceeded2) = VpmChecks.GetMaxSpeedLimit(
                _freqConvProductData.ElectricalData?.MaxDCLinkVoltage,
                IsVpmSelected,
                MotorMaxSpeedData,
                ConsiderOptions);

        // When no max speed data is present, the display data defaults to a non-synchronous motor
        // with speed 0.
        var maxMotorSpeedDataForDisplay = new MaxMotorSpeedData(
            MotorMaxSpeedData?.IsSynchMotor ?? false,
            MotorMaxSpeedData?.MaxMotorSpeedFromLoadAndBraking ?? 0,
            MaxSpeedExceeded1,
            MaxSpeedExceeded2);

        // A separate object from the base PulseFrequencyData, holding only the catalog pulse
        // frequency and the available list. Both are returned.
        var pulseFrequencyData = new PulseFrequencyData(PulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency.Value, PulseFrequencyData?.AvailablePulseFrequencies);

        // Starts from the input frequencies, which are returned unchanged unless the current
        // calculation found a better speed-control solution.
        var convertedFrequencies = Frequencies;

        if (bestSolutionInSpeedControl != null)
        {
            // Keeps the maximum output frequency and the three pulse-frequency values, and puts
            // bestSolutionInSpeedControl in the remaining slot.
            convertedFrequencies = new Frequencies(Frequencies.OutputFrequencyMax, bestSolutionInSpeedControl, Frequencies.MinimumPermissiblePulseFrequency, Frequencies.MinimumRequiredPulseFrequency, Frequencies.SelectedPulseFrequency);
        }

        // The overload results come from the load check, and the derating options include both
        // extensions.
        return new FreqConvCompleteDimensioningData(dimensioningStatus,
                                                    loadRequirements.DimensioningResults,
                                                    loadRequirements.DimensioningResultsOverload,
                                                    converterAdjustedData,
                                                    brakingResistorDimensioningResults,
                                                    brakingResistorAdjustedData,
                                                    brakingChopperAdjustedData,
                                                    regenerativeEnergyData,
                                                    converterCurrentsData,
                                                    ambientConditionLimits,
                                                    convertedFrequencies,
                                                    PulseFrequencyData,
                                                    maxMotorSpeedDataForDisplay,
                                                    deratingOptions,
                                                    pulseFrequencyData);
    }

    /// <summary>
    /// Reads the motor power course, load points and load-cycle timing from the stored dimensioning
    /// data, and combines them with the derated resistor and chopper data passed in.
    /// </summary>
    private FreqConvBrakingResistorDimensioningResults GetBrakingResistorDimensioningResults(
        BrakingResistorData? brakingResistorData,
        BrakingChopperData? brakingChopperData)
    {
        // Null when there is no dimensioning data or power data. The calculator receives the null
        // as is.
        var PowerValues = _brakingResistorDimensioningData?.PowerDataForBrakingResistorDimensioning?.PowerOnMotor;
        var LoadPointPowerValues = _brakingResistorDimensioningData?.PowerDataForBrakingResistorDimensioning?.PowerOnMotorLoadPoints;
        var brakingResistorDataInput = brakingResistorData;
        var brakingChopperDataInput = brakingChopperData;
        // Both timing values default to 0 when power data is missing.
        var loadCycleDeltaT = _brakingResistorDimensioningData?.PowerDataForBrakingResistorDimensioning?.LoadCycleDeltaT ?? 0;
        var loadCycleTotalDuration = _brakingResistorDimensioningData?.PowerDataForBrakingResistorDimensioning?.LoadCycleTotalDuration ?? 0;

        return BrakingResistorCalculator.GetFreqConvBrakingResistorDimensioningResults(PowerValues, LoadPointPowerValues, brakingResistorDataInput, brakingChopperDataInput, loadCycleDeltaT, loadCycleTotalDuration, _brakingResistorDimensioningData?.IsCustomBrakingResistorSelected ?? false);
    }

    /// <summary>
    /// Builds the overload calculator from the DC link voltage, derived from supply and converter
    /// electrical data, and from the overload derating factors for the power stack.
    /// </summary>
    private ConverterOverloadCalculator CreateConverterOverloadCalculator()
    {
        // Every voltage input except LineVoltageWithSTF is read with the null-forgiving operator,
        // so it must be present in the settings and product data.
        var voltageData = new VoltageDataProviderUsingFcElectricalData(PortfolioSelectionSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage!.Value, _freqConvProductData.ElectricalData.ReferenceVoltage!.Value, _freqConvProductData.ElectricalData.OutputVoltageWithoutPulseEdgeModulation!.Value, _freqConvProductData.ElectricalData.DCLinkVoltage!.Value,  PortfolioSelectionSettings.ConverterVoltageData.LineVoltageWithSTF);
        var dcLinkVoltage = voltageData.GetDcLinkVoltage();

        // The overload derating depends on the power stack, ambient temperature, DC link voltage
        // and requested pulse frequency.
        var deratingOverloadFactors = ConverterDerating.GetDeratingOverloadFactors(PowerStackData, PortfolioSelectionSettings.AmbientConditions.AmbientTemperature, dcLinkVoltage, SelectedPulseFrequency);

        // Passes the motor current course, which is null when MotorCurrents is null, together with
        // the power stack and derating factors.
        return new ConverterOverloadCalculator(MotorCurrents?.CurrentCourse, PowerStackData, deratingOverloadFactors);
    }
}
