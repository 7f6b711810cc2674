/*
 * Validates one frequency converter product against the motor and load data in the input and
 * returns its dimensioning status along with derived values. Execute first checks the input and
 * looks up the product data. If the lookup fails, it returns a fixed fallback result with error
 * statuses. Otherwise it collects the required frequencies, configuration consequences, pulse
 * frequency, braking resistor, motor, power stack, low output frequency and power course data. All
 * of this goes into FrequencyConverterComplexChecks, whose calculated output is mapped into the
 * result. Progress is reported at 1 percent at the start and 100 percent at the end, and the
 * cancellation token is passed to every long-running call.
 */
using System.Threading;
using Siemens.Sizer.Significance;
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.FrequencyConverter.Checks;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.VS_ValidateFreqConv;

/// <summary>
/// The database adapter, configurator and validation check service are injected once and shared by
/// every Execute call on this instance.
/// </summary>
public class ValidateFreqConvServiceJob : ServiceJobExBase<ValidateFreqConvInput, ValidateFreqConvResult>
{
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
    private readonly IConfigurator _configurator;
    private readonly IFreqConvValidationChecks _validationChecks;

    public ValidateFreqConvServiceJob(IServiceInfrastructure serviceInfrastructure,
                                      IDBAdapterForFreqConv  dbAdapterForFreqConv,
                                      IConfigurator          configurator,
                                      IFreqConvValidationChecks validationChecks)
        : base(serviceInfrastructure)
    {
        _dbAdapterForFreqConv = dbAdapterForFreqConv;
        _configurator         = configurator;
        _validationChecks     = validationChecks;
    }

    /// <summary>
    /// Returns null when the input fails CheckInputParameters, a placeholder result when no product
    /// data is found, and otherwise the full calculated result. Cancellation surfaces as an
    /// exception from the called services or the explicit check after the configurator query.
    /// </summary>
    public override ValidateFreqConvResult Execute(ValidateFreqConvInput input,
                                                   CancelableProgress<int>? progress,
                                                   CancellationToken cancelToken)
    {
        ValidateFreqConvResult? resultToReturn = null;
        // Progress starts at 1 percent, and early returns do not reach the final 100 percent
        // report.
        double cancelablePercent = 1.0;
        progress?.Report((int) cancelablePercent, cancelToken);

        // If any required input part is missing, the method stops before any lookup and returns
        // null.
        if (!CheckInputParameters(input))
        {
            return resultToReturn;
        }

        // If FreqConvData is null, the null-conditional gives null and the ?? false turns it into
        // a failed lookup. So a missing converter and an unknown ProductId both take the fallback
        // branch.
        if (!(input.FreqConvData?.TryGetProductData(input.ProductId, out var productData) ?? false))
        {
            // The fallback status uses default sub-statuses for every group. Its four
            // ValidationResult arguments are Irrelevant, Ok, Error and Error, in that order.
            var freqConvDimensioningStatus = new FreqConvDimensioningStatus(
                new DimensioningStatusEnvironment(),
                new FreqConvDimensioningStatusMains(),
                new FreqConvDimensioningStatusConstraints(),
                new DimensioningStatusLoad(),
                new DimensioningStatusPulseFrequency(),
                new DimensioningStatusPortfolioSettings(),
                new FreqConvDimensioningStatusBrakingResistor(),
                ValidationResult.Irrelevant,
                new FreqConvDimensioningStatusEnergyDissipation(),
                ValidationResult.Ok,
                new DimensioningStatusVpm(),
                ValidationResult.Error,
                ValidationResult.Error);
            // The fallback reports a pulse frequency of 0, leaves the other numbers null, has no
            // unsupported control modes, and sets both warning flags to false.
            double? selectedPulseFrequency = 0;
            double? maxOutputFrequency = null;
            List<TechnologySpeedControlMode> emptyNotSupportedControlModes = new();
            bool reactorNecessityWarning = false;
            DeratingFactors dfs = new();
            PulseFrequencyData pfds = new();
            double? calculatedETAOld = null;
            double? calculatedETANominalVoltage = null;
            var energySaving = (double?) null;

            return new ValidateFreqConvResult(freqConvDimensioningStatus,
                                              selectedPulseFrequency,
                                              maxOutputFrequency,
                                              null,
                                              emptyNotSupportedControlModes,
                                              reactorNecessityWarning,
                                              dfs,
                                              pfds,
                                              calculatedETAOld,
                                              calculatedETANominalVoltage,
                                              energySaving,
                                              false);
        }

        // The calculated voltages may be null. Later steps fall back to a terminal voltage of 0,
        // skip the power course, or skip the low output frequency data in that case.
        var motorVoltages = ((IConverterData?) input.FreqConvData)?.GetCalculatedVoltages();
        // Works out the pulse frequency needs from the product's order number, options and series,
        // together with the motor data, converter settings, the product's factory pulse frequency
        // and the motor voltages.
        var reqFrequenciesJobResult = CommonConverterCalculations.GetFrequencies(productData.GeneralData.OrderNumber,
                                                                                 productData.GeneralData.ShortOptions,
                                                                                 productData.GeneralData.SeriesId,
                                                                                 input.MotorData4ConverterDimensioning,
                                                                                 (IConverterData) input.FreqConvData,
                                                                                 input.ConverterSettings,
                                                                                 productData.GeneralData.PulseFrequencyFactorySetting,
                                                                                 motorVoltages,
                                                                                 cancelToken);

        //Get Configuration Status
        IConfigurationStatus? configStatus = null;
        // consequences stays null when the config input builder is missing or returns no input.
        // Every later use reads it through ?. and so gets null for the configuration-based limits
        // and options.
        ConverterConfigurationConsequences? consequences = null;
        var configInput = input.ConfigInputBuilder?.CreateConfigInput();
        if (configInput != null)
        {
            configStatus = _configurator?.GetStatus(configInput.OrderNumbers, configInput.ConfigContext, configInput.CultureInfo, cancelToken);
            // Stops right after the configurator query if it was cancelled, before the
            // consequences are extracted.
            cancelToken.ThrowIfCancellationRequested();
            consequences = ExtractConverterConfigurationConsequences.ExtractDimensioningData(configStatus);
        }

        // Converted to SZDouble only when a minimum required pulse frequency exists; otherwise it
        // passes on as null.
        SZDouble? minimumPulseFrequency = reqFrequenciesJobResult.MinimumRequiredPulseFrequency == null
                                              ? null
                                              : (SZDouble) reqFrequenciesJobResult.MinimumRequiredPulseFrequency;

        // Combines the frequency-based minimums with the maximum and minimum pulse frequency from
        // the configuration consequences; the fifth limit is left null.
        var pulseFrequencyLimits = new RelevantPulseFrequencyLimits(minimumPulseFrequency,
                                                                    reqFrequenciesJobResult.MinimumPermissiblePulseFrequency,
                                                                    consequences?.MaxPulseFrequency,
                                                                    consequences?.MinPulseFrequency, null);

        // Picks the pulse frequency data for this product from the database, taking into account
        // the user's selected pulse frequency and control mode and the limits built above.
        var relevantPulseFrequencyData = CommonConverterCalculations.GetRelevantPulseFrequencyData(_dbAdapterForFreqConv,
                                                                                                   productData,
                                                                                                   input.ConverterSettings?.SelectedPulseFrequency,
                                                                                                   pulseFrequencyLimits,
                                                                                                   input.ConverterSettings?.SelectedControlMode);

        // If no motor voltages were calculated, the terminal voltage passed here is 0.
        FreqConvBrakingResistorDimensioningData? freqConvBrResDimData = CommonConverterCalculations.GetFreqConvBrakingResistorDimensioningData(consequences,
                                                                                                                                              _dbAdapterForFreqConv,
                                                                                                                                              input.MotorData4ConverterDimensioning,
                                                                                                                                              motorVoltages?.TerminalVoltage ?? 0,
                                                                                                                                              productData,
                                                                                                                                              true,
                                                                                                                                              cancelToken);

        var isReluctanceMotor = input.MotorData4ConverterDimensioning.IsReluctanceMotor();
        var selectedVpm = consequences?.SelectedVpm == true;
        var motorTechnology = input.MotorData4ConverterDimensioning.GetMotorTechnology();
        var configurationSelection = ConfigurationEngineServiceResult.CreateFrom(configStatus);

        // CheckInputParameters has already made sure ConverterVoltageData exists, so reading its
        // voltage fields cannot fail on a null reference.
        var dt = CommonConverterCalculations.DetermineRequiredMotorData(input.MotorData4ConverterDimensioning,
                                                                        productData,
                                                                        input.FreqConvPortfolioSelectionSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage,
                                                                        input.FreqConvPortfolioSelectionSettings.ConverterVoltageData.LineVoltageWithSTF, cancelToken);

        // For all control modes for the drive we have to determine some not supported control modes for certain frequency converters.
        var notSupportedControlModes = _dbAdapterForFreqConv.GetNotSupportedControlModes(productData.GeneralData.OrderNumber,
                                                                                         productData.GeneralData.ShortOptions,
                                                                                         productData.GeneralData.SeriesId,
                                                                                         dt.RequiredMaximumOutputFrequency.GetValueOrDefault(),
                                                                                         input.FreqConvPortfolioSelectionSettings.MotorSolution);

        // These two parts of the required motor data feed the complex checks below.
        var motorData4FreqConvDimensioning = dt.MotorDataForFreqConvDimensioning;
        var motorCurrentsForFreqConvDimensioning = dt.MotorCurrentsForFreqConvDimensioning;
        // Returns null when voltages or dimensioning specifications are missing or no low output
        // frequency option is enabled, and the complex checks then get null.
        var lowOutputFrequencyAndIgbtData = GetLowOutputFrequencyAndIgbtData(input.DimensioningSpecifications, productData, input.MotorData4ConverterDimensioning, motorVoltages);
        // Reads .Value on the permanently divergent supply voltage, so this call requires that
        // voltage to be set; a null value throws InvalidOperationException here.
        var powerStackData = _dbAdapterForFreqConv.GetPowerStackData(productData.GeneralData.OrderNumber,
                                                                     productData.GeneralData.ShortOptions,
                                                                     productData.GeneralData.SeriesId,
                                                                     motorTechnology,
                                                                     input.FreqConvPortfolioSelectionSettings.ConverterVoltageData
                                                                         .PermanentlyDivergentSupplyVoltage!.Value);

        // Compose the power course for the calculation of energy saving
        PowerCourse? powerCourse = new PowerCourse();
        // Without motor voltages the power course stays the default empty PowerCourse instead of
        // null. With voltages, it is built from the motor power curve and the load cycle.
        if (motorVoltages is {})
        {
            // The explicit (double) cast on DCLinkVoltage in the next call throws if the product
            // has no DC link voltage.
            var loadCycle = input.MotorData4ConverterDimensioning.GetLoadCycleDeltaT();
            var motorPowerDataNoTechnology = input.MotorData4ConverterDimensioning.GetPowerCurve(motorVoltages.TerminalVoltage,
                                                                                                  productData.GeneralData.SeriesId,
                                                                                                  (double) productData.ElectricalData.DCLinkVoltage!,
                                                                                                  cancelToken);

            // The power points are copied into a read-only list, and the result is null if either
            // the curve or its PowerOnMotor is missing.
            var powerPointsPower = motorPowerDataNoTechnology?.PowerOnMotor?.ToList().AsReadOnly();
            powerCourse = new PowerCourse(powerPointsPower, loadCycle);
        }

        // Gathers everything computed so far, then runs CalculateConverterData once. Its
        // dimensioning status, adjusted data, derating factors, pulse frequency data and currents
        // make up most of the result. The final argument is true only for reluctance motor
        // technology.
        var converterData4ValidateFreqconvCalculation = new FrequencyConverterComplexChecks(
            _validationChecks,
            productData,
            powerStackData,
            isReluctanceMotor,
            consequences?.MaxOutputFrequencyLimit,
            relevantPulseFrequencyData,
            reqFrequenciesJobResult,
            motorData4FreqConvDimensioning,
            null,
            null,
            input.FreqConvPortfolioSelectionSettings,
            motorCurrentsForFreqConvDimensioning,
            input.SimpleLoadCurrents,
            powerCourse,
            freqConvBrResDimData,
            selectedVpm,
            input.MotorData4ConverterDimensioning.GetMotorMaxSpeedData(motorVoltages?.TerminalVoltage ?? 0, productData.GeneralData.SeriesId, cancelToken),
            input.ConverterSettings?.SelectedPulseFrequency,
            input.DimensioningSpecifications,
            lowOutputFrequencyAndIgbtData,
            true,
            false,
            motorTechnology == MotorTechnology.Reluctance).CalculateConverterData();

        // The reactor necessity warning depends on the product's type of construction, the output
        // reactor or filter type from the configuration (null without consequences), and whether
        // this is a group drive.
        var checkMotorReactorNecessityWarning = _validationChecks.CheckMotorReactorNecessityWarning(productData.GeneralData.TypeOfConstruction,
                                                                                                    consequences?.OutputReactorOrFilterType,
                                                                                                    input.IsGroupDrive);

        // The status is cast with as, so it becomes null if the calculation returns another status
        // type. The sixth argument is true exactly when braking resistor adjusted data was
        // calculated.
        resultToReturn = new(converterData4ValidateFreqconvCalculation.DimensioningStatus as FreqConvDimensioningStatus,
                             converterData4ValidateFreqconvCalculation.AdjustedData.AdjustedRatedCurrent,
                             converterData4ValidateFreqconvCalculation.AdjustedData.AdjustedRatedPower,
                             configurationSelection,
                             notSupportedControlModes,
                             converterData4ValidateFreqconvCalculation.BrakingResistorAdjustedData is not null,
                             converterData4ValidateFreqconvCalculation.DeratingFactors,
                             converterData4ValidateFreqconvCalculation.PulseFrequencyData,
                             converterData4ValidateFreqconvCalculation.AdjustedData.AdjustedMaxCurrent,
                             converterData4ValidateFreqconvCalculation.AdjustedData.MaxRegenerativeCurrent,
                             converterData4ValidateFreqconvCalculation.ConverterCurrentsData.ContinuousCurrent,
                             checkMotorReactorNecessityWarning);


        // Calculate progress in percent
        cancelablePercent = 100;

        // Show progress
        progress?.Report((int) cancelablePercent, cancelToken);

        return resultToReturn;
    }

    /// <summary>
    /// Accepts a null input and reports it as invalid. Passing requires a ProductId with a
    /// non-blank order number, FreqConvData, and converter voltage data in the portfolio settings.
    /// </summary>
    private static bool CheckInputParameters(ValidateFreqConvInput input)
    {
        if (input?.ProductId == null
            || string.IsNullOrWhiteSpace(input.ProductId.OrderNumber)
            || input.FreqConvData == null
            || input.FreqConvPortfolioSelectionSettings?.ConverterVoltageData == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Get out- and load cycle frequency and IGBT deratings to calculate the adjusted
    /// continuous and overload current for frequency converters.
    /// The CalculationBuilder may have no correct voltages, because it only computes them
    /// when MotorLocatedInHazardousArea is true. Because determining the desired frequencies
    /// require the motor voltages, they are computed by the average motor voltage.
    /// </summary>
    /// <param name="dimSpecs">Dimensioning specifications</param>
    /// <param name="productData">ProductData. May be null according to <see cref="FreqConvDataIdAndBaseType"/>.FreqConvData</param>
    /// <param name="motorVoltages">May be null according to <see cref="FreqConvDataIdAndBaseType"/>.FreqConvData</param>
    private LowOutputFrequencyAndIgbtData? GetLowOutputFrequencyAndIgbtData(DimensioningSpecifications? dimSpecs,
                                                                            FreqConvProductData? productData,
                                                                            IMotorData4ConverterDimensioning motorData,
                                                                            CalculatedVoltages? motorVoltages)
    {
        // Pre-checks
        if (motorVoltages is null
            || dimSpecs is null
            || (!dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle && !dimSpecs.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle))
        {
            // Returns null when voltages or specs are missing, or when both low output frequency
            // options are off, so no database reads happen in that case.
            return null;
        }

        (double, double)? overloadPoint = !dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle
                                              ? null
                                              : motorData.GetFrequencyAtOverloadPoint(motorVoltages.TerminalVoltage,
                                                                                      motorVoltages.DcLinkVoltage,
                                                                                      productData?.GeneralData.SeriesId ?? 0);
        // The overload point and both point lists are only computed when low output frequency is
        // considered outside load cycles; otherwise they are null or empty lists. A missing
        // product gives series id 0.
        IList<(double Torque, double Frequency)> baseLoadPoints = !dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle
                                                                      ? new List<(double Torque, double Frequency)>()
                                                                      : motorData.GetFrequencyAtAdditionalBaseLoadPoints(motorVoltages.TerminalVoltage,
                                                                                                                         motorVoltages.DcLinkVoltage,
                                                                                                                         productData?.GeneralData.SeriesId ?? 0);
        IList<(double Torque, double Frequency)> additionalOverloadPoints = !dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle
                                                                                ? new List<(double Torque, double Frequency)>()
                                                                                : motorData.GetFrequencyAtAdditionalOverloadPoints(motorVoltages.TerminalVoltage,
                                                                                                                                   motorVoltages.DcLinkVoltage,
                                                                                                                                   productData?.GeneralData.SeriesId ?? 0);
        // This uses a different flag, ConsiderLowOutputFrequency, so the derating data can be
        // loaded or left empty independently of the two flags checked above. A missing product
        // looks up IGBT type 0.
        IReadOnlyList<LowOutputFrequencyDeratingData> lowOutputFrequencyData = !dimSpecs.ConsiderLowOutputFrequency
                                                                                   ? new List<LowOutputFrequencyDeratingData>()
                                                                                   : _dbAdapterForFreqConv.GetLowOutputFrequencyDeratingByIgbtType(productData?.GeneralData.IgbtType ?? 0);
        // The IGBT derating curves are loaded only for the load-cycle option and stay null
        // otherwise.
        var igbtDeratingCurves = !dimSpecs.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle
                                     ? null
                                     : _dbAdapterForFreqConv.GetIgbtDeratingCurvesByType(productData?.GeneralData.IgbtType ?? 0);

        // For example, with only the load-cycle option enabled, OverloadPoint is null and both
        // point lists are empty, while the IGBT curves are loaded from the database.
        return new LowOutputFrequencyAndIgbtData
        {
            OverloadPoint = overloadPoint,
            BaseLoadPoints = baseLoadPoints,
            AdditionalOverloadPoints = additionalOverloadPoints,
            LowOutputFrequencyDeratingData = lowOutputFrequencyData,
            IgbtDeratingCurves = igbtDeratingCurves
        };
    }
}
