/*
 * Builds the full detail result for one frequency converter product against the motor in the
 * request. Execute validates the input, loads the product data and, when a configuration input can
 * be built, the configurator status and its consequences. It then derives motor data, control
 * mode, frequencies, pulse-frequency data, power course and combination constraints, and feeds
 * them all into FrequencyConverterComplexChecks. The dimensioning result is packed together with
 * catalog data, adjusted data and a motor-current check. The private helpers each return null when
 * their preconditions are missing, and downstream calls are expected to accept that.
 */
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.Checks;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.FrequencyConverter.Checks;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Help;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainServices.Commons.Helpers;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Linq;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Motor.ApplicationServices.Common;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails
{
    /// <summary>
    /// Service job that maps a GetFreqConvDetailsInput to a GetFreqConvDetailsResult; the
    /// constructor receives its dependencies and Execute uses them.
    /// </summary>
    public class GetFreqConvDetailsServiceJob : ServiceJobExBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult>
    {
        /// <summary>
        /// Source of power stack, pulse-frequency, braking-resistor and derating data for the
        /// converter.
        /// </summary>
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        /// <summary>
        /// Used for successor lookup and for motor-converter system and configuration combinations.
        /// </summary>
        private readonly IDBAdapterForSysConstr _dbAdapterForSysConstr;
        /// <summary>
        /// Supplies the configurable-link data that goes into the result unchanged.
        /// </summary>
        private readonly IDBAdapterForConfigurableLink _dbAdapterForConfigurableLink;
        /// <summary>
        /// Queried with the built config input; access is null-conditional, so a missing
        /// configurator leaves configData null.
        /// </summary>
        private readonly IConfigurator _configurator;
        /// <summary>
        /// Validation checks handed straight to FrequencyConverterComplexChecks.
        /// </summary>
        private readonly IFreqConvValidationChecks _validationChecks;

        /// <summary>
        /// All dependencies are stored as given; the infrastructure object goes to the base class.
        /// </summary>
        public GetFreqConvDetailsServiceJob(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForFreqConv dbAdapterForFreqConv,
            IDBAdapterForSysConstr dbAdapterForSysConstr,
            IDBAdapterForConfigurableLink dbAdapterForConfigurableLink,
            IConfigurator configurator,
            IFreqConvValidationChecks validationChecks
            ) : base(
                serviceInfrastructure)
        {
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _dbAdapterForSysConstr = dbAdapterForSysConstr;
            _dbAdapterForConfigurableLink = dbAdapterForConfigurableLink;
            _configurator = configurator;
            _validationChecks = validationChecks;
        }

        /// <summary>
        /// Returns an empty result on invalid input, a result flagged false when product data is
        /// not found, and otherwise a full result flagged true. Cancellation is checked at several
        /// points and surfaces as an OperationCanceledException from the token.
        /// </summary>
        public override GetFreqConvDetailsResult Execute(GetFreqConvDetailsInput input, CancelableProgress<int> progress, System.Threading.CancellationToken cancelToken)
        {
            // Later steps dereference ProductId, FreqConvData and ConverterVoltageData without
            // null checks, so they must be verified here first.
            if (!CheckInputParameters(input))
            {
                return new GetFreqConvDetailsResult();
            }

            //needed data
            FreqConvProductData? productData = null;
            // The null-conditional call yields null when no converter data exists, and comparing
            // it with true turns that into false.
            var gotProductData = input.FreqConvData?.TryGetProductData(input.ProductId, out productData) == true;
            // Looked up before the early return so that the "product not found" result still
            // reports whether a successor exists.
            var hasSuccessorProduct = SuccessorProductHelper.HasSuccessorProduct(_dbAdapterForSysConstr, input.ProductId.OrderNumber);

            if (!gotProductData) // If productData has been deleted in the background, no internal error should be thrown and the calculation should be terminated silently afterwards
            {
                return new GetFreqConvDetailsResult(input.ProductId, false, hasSuccessorProduct);
            }

            // True only when the mains phase count is exactly 0; null constraints give null == 0,
            // which is false.
            var blockAuxiliaryPower = productData.EnvironmentalConstraints?.MainsPhases == 0;

            var motorVoltages = (input.FreqConvData as IConverterData)?.GetCalculatedVoltages();
            // Falls back to 0 when no calculated voltages are available, and this 0 is passed to
            // the braking-resistor and max-speed calculations.
            var terminalVoltage = motorVoltages?.TerminalVoltage ?? 0;

            IConfigurationStatus? configData = null;
            ConverterConfigurationConsequences? configConsequence = null;
            var configInput = input.ConfigInputBuilder?.CreateConfigInput();
            // Without a config input, both configData and configConsequence stay null, and every
            // later "?." access on them yields null limits and flags.
            if (configInput != null)
            {
                configData = _configurator?.GetStatus(configInput.OrderNumbers, configInput.ConfigContext, configInput.CultureInfo, cancelToken);
                // The configurator call can be long, so cancellation is checked before its status
                // is processed further.
                cancelToken.ThrowIfCancellationRequested();
                configConsequence = ExtractConverterConfigurationConsequences.ExtractDimensioningData(configData);
            }

            var isMotorTypeReluctanceMotor = input.MotorData4ConverterDimensioning.IsReluctanceMotor();
            var isAlienMotor = input.MotorData4ConverterDimensioning is Shared.Motor.DomainServices.IMotorDomainServicesImplementation.AlienMotorData;
            // This value is later passed as the isServoMotor argument of the motor current check.
            var isPureUserDimensioning = !input.MotorData4ConverterDimensioning.IsOverloadCurrentNeeded();
            // Captured once and passed to both the braking-resistor calculation and the complex
            // checks.
            var configDataIsNotNull = configData != null;

            var motorTechnology = input.MotorData4ConverterDimensioning.GetMotorTechnology();
            //motor data specific for converter dimensioning
            var motorDataForDim = CommonConverterCalculations.DetermineRequiredMotorData(input.MotorData4ConverterDimensioning, productData, input.FreqConvPortfolioSelectionSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage, input.FreqConvPortfolioSelectionSettings.ConverterVoltageData.LineVoltageWithSTF, cancelToken);
            // Used in the complex checks and again in the final motor current check.
            var motorCurrentsForFreqConvDimensioning = motorDataForDim.MotorCurrentsForFreqConvDimensioning;

            var brakingResistorDimensioningData = CommonConverterCalculations.GetFreqConvBrakingResistorDimensioningData(configConsequence, _dbAdapterForFreqConv, input.MotorData4ConverterDimensioning, terminalVoltage, productData, configDataIsNotNull, cancelToken);
            
            var controlMode = input.ConverterSettings?.SelectedControlMode;
            // The supported modes depend on order number, short options and series of the product.
            var supportedCM = (input.FreqConvData as IConverterData).GetSupportedControlModes(productData.GeneralData.OrderNumber, productData.GeneralData.ShortOptions, productData.GeneralData.SeriesId);

            // A requested mode is kept only when the product supports it. Otherwise the lowest
            // supported mode in sort order replaces it. For example, if the request asks for a
            // mode outside the set {B, A}, A is chosen.
            if (!controlMode.HasValue || !supportedCM.Contains(controlMode.Value))
            {
                controlMode = supportedCM.OrderBy(x => x).FirstOrDefault();
            }

            //converter settings
            var converterSettings = new ConverterSettings(controlMode.Value, input.ConverterSettings?.SelectedPulseFrequency);

            // Calculate required or permissible frequencies
            var frequencies = CommonConverterCalculations.GetFrequencies(
                                productData.GeneralData.OrderNumber,
                                productData.GeneralData.ShortOptions,
                                productData.GeneralData.SeriesId,
                                input.MotorData4ConverterDimensioning,
                                input.FreqConvData,
                                converterSettings,
                                productData.GeneralData.PulseFrequencyFactorySetting,
                                motorVoltages,
                                cancelToken
                                );

            // Collects every limit that can bound the pulse frequency: the minimum required by the
            // frequency calculation, the motor's minimum permissible value and the configured max
            // and min. The last slot is left null.
            var relPulseFreqLimits = new RelevantPulseFrequencyLimits((SZDouble?)frequencies.MinimumRequiredPulseFrequency, (double?)motorDataForDim?.MotorDataForFreqConvDimensioning?.MinimumPermissiblePulseFrequency, configConsequence?.MaxPulseFrequency, configConsequence?.MinPulseFrequency, null);

            cancelToken.ThrowIfCancellationRequested();
            // A missing ConverterSettings object is passed as a selected pulse frequency of 0.
            var pulseFrequencyData = CommonConverterCalculations.GetRelevantPulseFrequencyData(_dbAdapterForFreqConv, productData, input.ConverterSettings == null ? 0 : input.ConverterSettings.SelectedPulseFrequency, relPulseFreqLimits, controlMode);

            //allowed combinations motor + converter
            var motorFreqConvCombinations = GetAllowedMotorFreqConvCombinations(motorDataForDim, productData);

            var motorMaxSpeedDataForConverter = input.MotorData4ConverterDimensioning.GetMotorMaxSpeedData(terminalVoltage, productData.GeneralData.SeriesId, cancelToken);
            // A missing max-speed result counts as "VPM not allowed".
            var motorAllowsVpm = motorMaxSpeedDataForConverter?.MotorAllowsVpm ?? false;

            // Only an explicit true from the configuration consequences marks VPM as required;
            // null counts as false.
            var vpmRequired = configConsequence?.SelectedVpm == true;

            //config combinations constraints
            var configCombinationConstraints = GetConfigCombinationConstraints(input, configInput, configData, configConsequence);

            // get low output frequency and igbt data
            var lowOutputFrequencyAndIgbtData = GetLowOutputFrequencyAndIgbtData(input?.DimensioningSpecifications, productData, input?.MotorData4ConverterDimensioning, motorVoltages);

            // get power stack data
            var powerStack = _dbAdapterForFreqConv.GetPowerStackData(productData.GeneralData.OrderNumber, productData.GeneralData.ShortOptions, productData.GeneralData.SeriesId, motorTechnology, input.FreqConvPortfolioSelectionSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage.Value);

            // get power data
            var powerCourse = new PowerCourse();
            // Without motor data or calculated voltages, the default PowerCourse created above is
            // kept.
            if (input?.MotorData4ConverterDimensioning is not null && motorVoltages is not null)
            {
                var loadCycleDeltaT = input.MotorData4ConverterDimensioning.GetLoadCycleDeltaT();
                // DC link voltage is read with .Value, so the product must carry a DC link voltage
                // here.
                var motorPowerDataForConverter = input.MotorData4ConverterDimensioning.GetPowerCurve(motorVoltages.TerminalVoltage, productData.GeneralData.SeriesId, productData.ElectricalData.DCLinkVoltage.Value, cancelToken);

                powerCourse = new PowerCourse(
                                               motorPowerDataForConverter?.PowerOnMotor?.ToList().AsReadOnly(),
                                               loadCycleDeltaT);
            }


            //dimensioning data
            var freqConvComplexChecks = new FrequencyConverterComplexChecks(_validationChecks, productData, powerStack, is4ReluctanceSystem: isMotorTypeReluctanceMotor, configConsequence?.MaxOutputFrequencyLimit, pulseFrequencyData, frequencies, motorDataForDim.MotorDataForFreqConvDimensioning, motorFreqConvCombinations, configCombinationConstraints, input.FreqConvPortfolioSelectionSettings, motorCurrentsForFreqConvDimensioning, input.SimpleLoadCurrents, powerCourse, brakingResistorDimensioningData, vpmRequired, motorMaxSpeedDataForConverter, input.ConverterSettings?.SelectedPulseFrequency, input.DimensioningSpecifications, lowOutputFrequencyAndIgbtData, configDataIsNotNull, isAlienMotor, isSynchronousMotor: motorTechnology == MotorTechnology.Reluctance);
            // Last cancellation point before the expensive converter calculation.
            cancelToken.ThrowIfCancellationRequested();
            var freqConvDimData = freqConvComplexChecks.CalculateConverterData();

            // Defaults to 0 so that a reluctance motor without a catalog reluctance current gets 0
            // rather than null in the catalog data.
            var ratedCurrentValue = new SZDouble(0.0);
            if (productData.ElectricalData.RatedCurrent4ReluctanceSystem is not null)
            {
                ratedCurrentValue = (SZDouble)productData.ElectricalData.RatedCurrent4ReluctanceSystem;
            }

            SZDouble? maxOutputFrequency = null;
            // Stays null when the checks produced no adjusted maximum output frequency.
            if (freqConvDimData.AdjustedData.MaxOutputFrequency is not null)
            {
                maxOutputFrequency = new SZDouble(freqConvDimData.AdjustedData.MaxOutputFrequency.Value);
            }

            // The fieldbus list stays empty unless blockAuxiliaryPower is set. When it is set but
            // portfolio data is missing, it also stays empty.
            IReadOnlyList<TechnologyFieldbus> fieldbus = new List<TechnologyFieldbus>();
            if (blockAuxiliaryPower)
                fieldbus = productData.PortfolioData?.Fieldbus ?? fieldbus;

            // Catalog values come straight from the product data. The exceptions are the rated
            // current, which is chosen by motor type, and the pulse and max output frequencies,
            // which come from the calculations above.
            var freqConvCatalogData = new FrequencyConverterCatalogData(
                productData.ElectricalData.RatedPower,
                isMotorTypeReluctanceMotor ? ratedCurrentValue : productData.ElectricalData.RatedCurrent,
                productData.ElectricalData.MaxCurrent,
                productData.ElectricalData.MaxRegenerativeCurrent,
                productData.EnvironmentalConstraints.MinLineVoltage,
                productData.EnvironmentalConstraints.MaxLineVoltage,
                productData.EnvironmentalConstraints.MainsPhases,
                productData.EnvironmentalConstraints.MaxAltitude,
                productData.EnvironmentalConstraints.MaxAmbientTemperature,
                productData.GeneralData.FrameSize,
                productData.GeneralData.TypeOfConstruction,
                productData.GeneralData.Configuration,
                productData.GeneralData.CoolingMethod,
                productData.GeneralData.PulseFrequencyFactorySetting,
                pulseFrequency: pulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency,
                maxOutputFrequency,
                productData.PortfolioData?.RegenerativeBrake,
                pulseFrequencyData.PulseFrequencyLimits,
                fieldbus
                );

            // Combines order number and short options into the order-number value used by the
            // product id.
            var frqConv = OrderNumberOperations.GetOrderNumberAndShortOptions(productData.GeneralData.OrderNumber, productData.GeneralData.ShortOptions);
            // Null when the checks produced no adjusted data.
            var dimDataAdjusted = GetAdjustedDimensioningData(freqConvDimData, productData);

            //Check against motor current
            var currentCheckForMotor = CurrentChecks.CheckAgainstMotorCurrent(isServoMotor: isPureUserDimensioning, motorCurrents: motorCurrentsForFreqConvDimensioning, adjustedData: freqConvDimData?.AdjustedData, electricalData: productData.ElectricalData, thermalUtilization: freqConvDimData?.DimensioningResults?.ThermalUtilization);

            // Rebuilt from the loaded product data, not copied from input.ProductId.
            var productId = new FreqConvProductId(frqConv, productData.GeneralData.SeriesId, productData.GeneralData.Series, productData.GeneralData.ShortOptions, productData.GeneralData.CoolingMethod, productData.GeneralData.IpProtection, productData.EnvironmentalConstraints.MainsPhases, productData.ElectricalData.MainsFrequency, productData.ElectricalData.ReferenceVoltage);

            //Input PortfolioData to GetConfigurableLinkData to get portfolio gantry data
            var portfolioData = _dbAdapterForConfigurableLink.GetConfigurableLinkData(productData.GeneralData.SeriesId, null);
            // The gantry and main-sub results are evaluated from the input order-number lists only
            // and passed into the result unchanged.
            var suppGantryConverter = OrderNumberHelper.CompareOrderNumbersIgnoreOrder(input.GantryConverterOrderNumbers);
            var suppMainSubConverter = OrderNumberHelper.CompareOrderNumbersIgnoreOrder(input.MainSubConverterOrderNumbers);

            // The true argument marks a successful lookup, in contrast to the false passed when no
            // product data was found.
            return new GetFreqConvDetailsResult(productData.DataId, productData.GeneralData.Series, productId, freqConvDimData, dimDataAdjusted, freqConvCatalogData, true,
                                                currentCheckForMotor, freqConvDimData.Frequencies, portfolioData, hasSuccessorProduct, suppGantryConverter, suppMainSubConverter);
        }

        /// <summary>Determines selection criteria for matching motor-converter combinations
        /// with some static data from the database on the basis of the settings in
        /// <see cref="MotorDataForDimensioning"/>. The assignment takes place according to order number
        /// and geometry data.</summary>
        /// <param name="motorDataForDim">Object with advanced motor data for converter dimensioning</param>
        /// <param name="productData">Object with static data FC product information</param>
        /// <returns>List of <see cref="MotorFreqConvCombinationData">selection criteria</see>; null if no motor is configured</returns>
        private List<MotorFreqConvCombinationData>? GetAllowedMotorFreqConvCombinations(MotorDataForDimensioning motorDataForDim, FreqConvProductData productData)
        {
            // Remains null unless both a connected motor and a motor series id exist.
            List<MotorFreqConvCombinationData>? systemConstr = null;

            // Decision on filter
            if (CommonConverterCalculations.IsMotorConnected(motorDataForDim.MotorDataForFreqConvDimensioning))
            {
                if (motorDataForDim.MotorDataForFreqConvDimensioning.SeriesId.HasValue)
                {
                    // The lookup is keyed by the motor series id and the converter series id.
                    systemConstr = _dbAdapterForSysConstr
                                           .GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(
                                                motorDataForDim.MotorDataForFreqConvDimensioning.SeriesId.Value,
                                                productData.GeneralData.SeriesId);
                }
            }
            return systemConstr;
        }

        /// <summary>Combines required data for calculating the configuration combinations</summary>
        /// <param name="input">ServiceJob input parameter</param>
        /// <param name="configInput">Config input data from <see cref="ConfigInputBuilder"/></param>
        private List<MotorConverterConfCombination>? GetConfigCombinationConstraints(GetFreqConvDetailsInput input, ConfigInput? configInput, IConfigurationStatus? freqConvConfigurationStatus, ConverterConfigurationConsequences? freqConvConfigurationConsequences)
        {
            // All three inputs are needed: the status signals that configuration ran, the motor
            // data supplies the motor order number, and configInput supplies the primary order
            // number.
            if (freqConvConfigurationStatus != null && input.MotorData4ConverterDimensioning != null && configInput != null)
            {
                var motorOrderNumberWithShortOptions = input.MotorData4ConverterDimensioning?.GetMotorOrderNumberWithShortOptions();

                // The group list always has four entries in a fixed order: primary order number,
                // control unit, brake relay, VPM. Entries for absent values are null rather than
                // removed.
                var configGroups = new List<string>
                {
                    configInput.OrderNumbers?.PrimaryOrderNumber,
                    freqConvConfigurationConsequences?.ControlUnit,
                    freqConvConfigurationConsequences?.BrakeRelais,
                    freqConvConfigurationConsequences?.Vpm
                };
                return _dbAdapterForSysConstr.GetMotorFreqConvConfigurationCombinations(motorOrderNumberWithShortOptions?.Ordernumber, motorOrderNumberWithShortOptions?.ShortOptions, configGroups);
            }
            return null;
        }

        /// <summary>Creates <see cref="DimensioningData"/> from adjusted data</summary>
        /// <param name="completeDimData">Object with complete dimensioning data</param>
        /// <param name="productData">Object with static product data of freqConv</param>
        private static DimensioningData? GetAdjustedDimensioningData(
            FreqConvCompleteDimensioningData? completeDimData,
            FreqConvProductData? productData)
        {
            // Null when there is no adjusted data or no product data.
            DimensioningData? dimDataAdjusted = null;

            if (completeDimData?.AdjustedData != null && productData != null)
            {
                // Current and power values come from the adjusted data, while line-voltage, phase,
                // altitude and temperature limits come from the catalog product data.
                dimDataAdjusted = new DimensioningData(completeDimData.AdjustedData.AdjustedRatedPower,
                                                            completeDimData.AdjustedData.AdjustedRatedCurrent,
                                                            completeDimData.AdjustedData.AdjustedMaxCurrent,
                                                            completeDimData.AdjustedData.MaxRegenerativeCurrent,
                                                            productData.EnvironmentalConstraints.MinLineVoltage,
                                                            productData.EnvironmentalConstraints.MaxLineVoltage,
                                                            productData.EnvironmentalConstraints.MainsPhases,
                                                            productData.EnvironmentalConstraints.MaxAltitude,
                                                            productData.EnvironmentalConstraints.MaxAmbientTemperature,
                                                            completeDimData.MaxMotorSpeedData,
                                                            isMaxCurrentAdjusted: completeDimData.AdjustedData.IsMaxCurrentAdjusted,
                                                            isMaxRegenerativeCurrentAdjusted: completeDimData.AdjustedData.IsMaxRegenerativeCurrentAdjusted,
                                                            isOutputFrequencyAdjusted: completeDimData.AdjustedData.IsOutputFrequencyAdjusted);
            }
            return dimDataAdjusted;
        }

        /// <summary>
        /// Requires a product id with a non-blank order number, converter data and converter
        /// voltage data, because Execute dereferences all of these.
        /// </summary>
        private static bool CheckInputParameters(GetFreqConvDetailsInput input) => input?.ProductId != null && !string.IsNullOrWhiteSpace(input.ProductId.OrderNumber) && input.FreqConvData is not null && input.FreqConvPortfolioSelectionSettings?.ConverterVoltageData is not null;

        private LowOutputFrequencyAndIgbtData? GetLowOutputFrequencyAndIgbtData(DimensioningSpecifications? dimSpecs, FreqConvProductData productData, IMotorData4ConverterDimensioning? motorData, CalculatedVoltages? motorVoltages)
        {
            // if motorVoltages is null preconditions are missing and dimensioning can't take place
            // if any of the dimSpecs parameter is true parameter should be calculated
            if (motorVoltages == null || (dimSpecs == null || (!dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle && !dimSpecs.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle)))
            {
                return null;
            }

            // Overload and base-load points are computed only for the non-load-cycle flag, and the
            // absent case uses null or an empty list. The derating table follows
            // ConsiderLowOutputFrequency, while the IGBT curves follow the load-cycle flag. A
            // missing series id or IGBT type is passed as 0.
            var lowOutputFrequencyAndIgbtData = new LowOutputFrequencyAndIgbtData()
            {
                OverloadPoint = dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle ? motorData.GetFrequencyAtOverloadPoint(motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, productData?.GeneralData.SeriesId ?? 0) : null,
                BaseLoadPoints = dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle ? motorData.GetFrequencyAtAdditionalBaseLoadPoints(motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, productData?.GeneralData.SeriesId ?? 0) : new List<(double voltage, double frequency)>(),
                AdditionalOverloadPoints = dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle ? motorData.GetFrequencyAtAdditionalOverloadPoints(motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, productData?.GeneralData.SeriesId ?? 0) : new List<(double voltage, double frequency)>(),
                LowOutputFrequencyDeratingData = dimSpecs.ConsiderLowOutputFrequency == true ? _dbAdapterForFreqConv.GetLowOutputFrequencyDeratingByIgbtType(productData?.GeneralData.IgbtType ?? 0) : new List<LowOutputFrequencyDeratingData>(),
                IgbtDeratingCurves = dimSpecs.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle == true ? _dbAdapterForFreqConv.GetIgbtDeratingCurvesByType(productData?.GeneralData.IgbtType ?? 0) : null
            };

            return lowOutputFrequencyAndIgbtData;
        }
    }
}
