/*
 * Sizes a motor module converter for one motor and reports the resulting currents and DC-link
 * data. Every public query runs the private Calculate pipeline again from the start, and no
 * results are kept between calls. That pipeline looks up product data by order number and control
 * unit generation, then picks a control mode and a pulse frequency. It applies derating to get
 * adjusted rated and maximum values, then derives the continuous current. All inputs are readonly
 * fields set once in the constructor. Cloning and equality work on those same fields, with the
 * database adapter and configurator passed through or ignored.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.Common.CurrentCalculation;
using Shared.Converter.DomainServices.Common.Derating;
using Shared.Converter.DomainServices.Common.VoltageCalculation;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation
{
    /// <summary>
    /// One object serves both calculator interfaces; the two explicit Clone implementations both
    /// return CloneInternal, so clones behave identically whichever interface is used.
    /// </summary>
    public class MotorModuleDimensioningCalculator : EqualityComparerBase<MotorModuleDimensioningCalculator>, IConverterDimensioningCalculator, ICloneable<IConverterDimensioningCalculator>, IConverterDimensioningCalculatorForDcLink, ICloneable<IConverterDimensioningCalculatorForDcLink>
    {
        private readonly IDBAdapterForMotorModules _dBAdapterForMotorModules;

        private readonly IConfigurator? _configurator;

        private readonly IConfigInputBuilder? _configInputBuilder;

        private readonly IMotorData4ConverterDimensioning _motorData;

        private readonly ILowOutputFrequencyAndIgbtDataProvider _lowOutputFrequencyAndIgbtDataProvider;

        /// <summary>
        /// Together with _controlUnitGeneration this is the key for every product-data lookup;
        /// those lookups pass it with the null-forgiving operator.
        /// </summary>
        private readonly string? _orderNumber;

        private readonly ControlUnitGeneration _controlUnitGeneration;

        /// <summary>
        /// Held as the base type, but Calculate and GetCalculatedVoltages cast it directly to
        /// MotorModulePortfolioSelectionSettings, so an instance of any other subtype makes those
        /// casts throw InvalidCastException.
        /// </summary>
        private readonly BasePortfolioSelectionSettings _portfolioSelectionSettings;

        /// <summary>
        /// When null, Calculate fetches no low-output-frequency/IGBT data and no motor currents,
        /// and derating and the current calculation receive null for both.
        /// </summary>
        private readonly DimensioningSpecifications? _dimensioningSpecifications;

        private readonly ConverterSettings? _converterSettings;

        private readonly SimpleLoadCurrents? _simpleLoadCurrents;

        private readonly SimplePowerSelection _simplePowerSelection;

        private readonly ICpuPulseFrequencyLimitForConverter? _cpuPulseFrequencyLimitForConverter;

        public MotorModuleDimensioningCalculator(IDBAdapterForMotorModules dBAdapterForMotorModules, IConfigurator? configurator, IConfigInputBuilder? configInputBuilder,
            IMotorData4ConverterDimensioning motorData, ILowOutputFrequencyAndIgbtDataProvider lowOutputFrequencyAndIgbtDataProvider, string? orderNumber,
            ControlUnitGeneration controlUnitGeneration, BasePortfolioSelectionSettings portfolioSelectionSettings, DimensioningSpecifications? dimensioningSpecifications,
            ConverterSettings? converterSettings, SimpleLoadCurrents? simpleLoadCurrents,
            SimplePowerSelection simplePowerSelection, ICpuPulseFrequencyLimitForConverter? cpuPulseFrequencyLimitForConverter)
        {
            _dBAdapterForMotorModules = dBAdapterForMotorModules;
            _configurator = configurator;
            _configInputBuilder = configInputBuilder;
            _motorData = motorData;
            _lowOutputFrequencyAndIgbtDataProvider = lowOutputFrequencyAndIgbtDataProvider;
            _orderNumber = orderNumber;
            _controlUnitGeneration = controlUnitGeneration;
            _portfolioSelectionSettings = portfolioSelectionSettings;
            _dimensioningSpecifications = dimensioningSpecifications;
            _converterSettings = converterSettings;
            _simpleLoadCurrents = simpleLoadCurrents;
            _simplePowerSelection = simplePowerSelection;
            _cpuPulseFrequencyLimitForConverter = cpuPulseFrequencyLimitForConverter;
        }

        /// <summary>
        /// The tuple carries, in order, the continuous current from the current calculation, the
        /// derated AdjustedRatedCurrent and the derated AdjustedMaxCurrent; all three are null when
        /// no product data is found for the order number.
        /// </summary>
        public (double? motorCurrent, double? maxMotorCurrent, double? maxMotorRegenerativeCurrent) GetCurrents(CancellationToken cancelToken)
        {
            var result = Calculate(cancelToken);

            var convAdjustedData = result.Data;

            return (result.CurrentsData?.ContinuousCurrent, convAdjustedData?.AdjustedRatedCurrent, convAdjustedData?.AdjustedMaxCurrent);
        }

        /// <summary>
        /// Runs the whole Calculate pipeline and keeps only the derated maximum current and the
        /// maximum regenerative current; the currents data is discarded.
        /// </summary>
        public (double? maxMotorCurrent, double? maxMotorRegenerativeCurrent) GetMaximumCurrents(CancellationToken cancelToken)
        {
            var convAdjustedData = Calculate(cancelToken).Data;

            return (convAdjustedData?.AdjustedMaxCurrent, convAdjustedData?.MaxRegenerativeCurrent);
        }

        /// <inheritdoc />
        public ConverterDataForDCLinkPowerCalculation? GetConverterDataForDCLinkPower()
        {
            MotorModuleProductData? productData = _dBAdapterForMotorModules.GetConverter(_orderNumber!, _controlUnitGeneration);

            // Without product data there is nothing to report, so callers get null rather than
            // partial values.
            if (productData is null)
                return null;

            // These voltages start from the DC-link voltage in the portfolio settings, not from
            // the permanently divergent supply voltage that Calculate uses.
            CalculatedVoltages voltages = GetCalculatedVoltages(productData);

            // Calculate repeats the product-data lookup, cannot be cancelled from here, and its
            // Data is dereferenced directly, relying on that second lookup finding the product as
            // well.
            var ratedPowerSelection = new ConverterPowerValuesForDcLink(Calculate(CancellationToken.None).Data.AdjustedRatedPower, _simplePowerSelection);

            var terminalVoltage = voltages.TerminalVoltage;
            var seriesId = productData?.GeneralData?.SeriesId;
            var dcLinkVoltage = voltages.DcLinkVoltage;
            var efficiency = productData?.ElectricalData?.Efficiency?.Value;

            // A product without an efficiency value is treated as 100.0.
            return new ConverterDataForDCLinkPowerCalculation(terminalVoltage, seriesId, dcLinkVoltage, efficiency ?? 100.0, ratedPowerSelection);
        }

        public IConverterDimensioningCalculator Clone() => CloneInternal();

        IConverterDimensioningCalculatorForDcLink ICloneable<IConverterDimensioningCalculatorForDcLink>.Clone() => CloneInternal();

        /// <summary>
        /// The adapter, configurator, order number and generation are passed as they are; the rest
        /// go through CloneSafe. The portfolio settings are cast with as, so a settings object of
        /// another subtype reaches CloneSafe as null.
        /// </summary>
        private MotorModuleDimensioningCalculator CloneInternal()
        => new(_dBAdapterForMotorModules, _configurator, _configInputBuilder.CloneSafe(), _motorData.CloneSafe<IMotorData4ConverterDimensioning>(), _lowOutputFrequencyAndIgbtDataProvider.CloneSafe(),
            _orderNumber, _controlUnitGeneration, (_portfolioSelectionSettings as MotorModulePortfolioSelectionSettings).CloneSafe(), _dimensioningSpecifications?.CloneSafe(), _converterSettings?.CloneSafe(),
            _simpleLoadCurrents.CloneSafe(), _simplePowerSelection.CloneSafe(), _cpuPulseFrequencyLimitForConverter.CloneSafe());

        /// <summary>
        /// Value equality over eleven input fields; the database adapter and configurator are not
        /// compared, so calculators with different adapters but equal inputs are equal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            // The type test also rejects null before the cheaper ReferenceEquals shortcut.
            if (obj is not MotorModuleDimensioningCalculator other)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (!Equals(_configInputBuilder, other._configInputBuilder))
            {
                return false;
            }

            if (!Equals(_motorData, other._motorData))
            {
                return false;
            }

            if (!Equals(_lowOutputFrequencyAndIgbtDataProvider, other._lowOutputFrequencyAndIgbtDataProvider))
            {
                return false;
            }

            // Ordinal string comparison; two null order numbers count as equal.
            if (_orderNumber != other._orderNumber)
            {
                return false;
            }

            if (_controlUnitGeneration != other._controlUnitGeneration)
            {
                return false;
            }

            if (!Equals(_portfolioSelectionSettings, other._portfolioSelectionSettings))
            {
                return false;
            }

            if (!Equals(_dimensioningSpecifications, other._dimensioningSpecifications))
            {
                return false;
            }

            if (!Equals(_converterSettings, other._converterSettings))
            {
                return false;
            }

            if (!Equals(_simpleLoadCurrents, other._simpleLoadCurrents))
            {
                return false;
            }

            if (!Equals(_simplePowerSelection, other._simplePowerSelection))
            {
                return false;
            }

            if (!Equals(_cpuPulseFrequencyLimitForConverter, other._cpuPulseFrequencyLimitForConverter))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Adds exactly the eleven fields Equals compares, so equal objects hash alike; a field
            // added to Equals must be added here too.
            HashCode hashCode = new HashCode();
            hashCode.Add(_configInputBuilder);
            hashCode.Add(_motorData);
            hashCode.Add(_lowOutputFrequencyAndIgbtDataProvider);
            hashCode.Add(_orderNumber);
            hashCode.Add(_controlUnitGeneration);
            hashCode.Add(_portfolioSelectionSettings);
            hashCode.Add(_dimensioningSpecifications);
            hashCode.Add(_converterSettings);
            hashCode.Add(_simpleLoadCurrents);
            hashCode.Add(_simplePowerSelection);
            hashCode.Add(_cpuPulseFrequencyLimitForConverter);
            return hashCode.ToHashCode();
        }

        private CalculatedVoltages GetCalculatedVoltages(MotorModuleProductData productData)
        {
            var generalData = productData.GeneralData;
            // GeneralData is assumed non-null here.
            var seriesInfo = new ConverterSeriesInfo(generalData!.SeriesId, generalData.Series);
            // A missing DC-link voltage becomes 0 through ??; the ?. after the cast only guards a
            // null field, since a wrong subtype already throws at the cast.
            var voltageSelection = MotorVoltageCalculator.CalculateTerminalVoltageFromDcLinkVoltage(((MotorModulePortfolioSelectionSettings)_portfolioSelectionSettings)?.DcLinkVoltage ?? 0, _portfolioSelectionSettings?.ConverterVoltageData?.DcLinkVoltageWithSTF, seriesInfo);
            return voltageSelection;
        }

        /// <summary>
        /// Returns (null, null) when the product is unknown; otherwise every step feeds the next:
        /// voltages, control mode, pulse frequencies, configurator limits, derating factors,
        /// adjusted data and finally currents.
        /// </summary>
        private (ConverterAdjustedData? Data, ConverterCurrentsData? CurrentsData) Calculate(CancellationToken cancelToken)
        {
            var productData = _dBAdapterForMotorModules.GetConverter(_orderNumber!, _controlUnitGeneration);

            if (productData is null)
                return (null, null);

            // An absent permanently divergent supply voltage is replaced by zero; the resulting
            // TerminalVoltage is the voltage passed to every motor-data query below.
            var voltageSelection = MotorVoltageCalculator.GetDefaultMotorVoltagesFromPermanentlyDivergentSupplyVoltage(_portfolioSelectionSettings?.ConverterVoltageData?.PermanentlyDivergentSupplyVoltage ?? new SZDouble(0));

            SZDouble? maxOutputFrequencyLimit = null;

            // Null when no builder is set or the builder yields none; this null both forces pulse
            // frequency 0 in the settings and skips the configurator query.
            ConfigInput? configInput = _configInputBuilder?.CreateConfigInput();

            ConverterConfigurationConsequences? converterConfigurationConsequences = null;

            var controlMode = _converterSettings?.SelectedControlMode;

            var supportedControlModes = _dBAdapterForMotorModules.GetSupportedControlModes(productData.GeneralData!.OrderNumber, productData.GeneralData!.ShortOptions, productData.GeneralData!.SeriesId);

            // An unset mode, or one this product does not support, falls back to the lowest
            // supported mode in enum order; for example a selected Servo on a product supporting
            // two other modes yields the smaller of those two.
            if (!controlMode.HasValue || !supportedControlModes.Contains(controlMode.Value))
            {
                // use default control mode
                controlMode = supportedControlModes.OrderBy(x => x).FirstOrDefault();
            }

            // Chooses between MaxPulseFrequencyServo and MaxPulseFrequency both for GetFrequencies
            // and for the factory-setting pulse frequency further down.
            var isServo = controlMode == ControlMode.Servo;

            // Without config input the pulse frequency is 0; with it, the user's selection is used
            // and may be null.
            var settings = new ConverterSettings(controlMode.Value, (configInput == null) ? 0 : _converterSettings?.SelectedPulseFrequency);

            MotorDataForFreqConvDimensioning? motdat = _motorData.GetMotorDataForConverterDimensioning(voltageSelection.TerminalVoltage, productData.GeneralData!.SeriesId, cancelToken);

            // This list is filtered by the motor's minimum permissible pulse frequency and is only
            // used to derive the frequencies; a null motdat passes null as that minimum.
            var availablePulseFrequencies = GetPossiblePulseFrequenciesByControlMode(productData, (double?)motdat?.MinimumPermissiblePulseFrequency, settings.SelectedControlMode);

            var frequencies = CommonConverterCalculations.GetFrequencies(availablePulseFrequencies, settings, isServo ? productData.GeneralData.MaxPulseFrequencyServo : productData.GeneralData.MaxPulseFrequency, _motorData.GetMaximumRequiredOutputFrequency(voltageSelection.TerminalVoltage, productData.GeneralData!.SeriesId), (double?)motdat?.MinimumPermissiblePulseFrequency, _motorData.GetFrequencyAtOperationPoint(voltageSelection.TerminalVoltage, productData.GeneralData!.SeriesId),
                _motorData.IsSiemensMotor(), _motorData.HasMotorEncoder());

            // Only with config input is the configurator asked; its consequences supply the output
            // frequency limit and the option bounds on pulse frequency, which otherwise stay null.
            if (configInput is not null)
            {
                converterConfigurationConsequences = ExtractConverterConfigurationConsequences.ExtractDimensioningData(_configurator?.GetStatus(configInput.OrderNumbers!, configInput.ConfigContext, configInput.CultureInfo, cancelToken));

                maxOutputFrequencyLimit = converterConfigurationConsequences?.MaxOutputFrequencyLimit;
            }

            // The stricter of the two lower bounds, with null read as 0; permissible 2 and
            // required 4 give 4, so available frequencies {2, 4, 8} filter to {4, 8}.
            var minLimit = Math.Max(frequencies?.MinimumPermissiblePulseFrequency ?? 0.0, frequencies?.MinimumRequiredPulseFrequency ?? 0.0);
            // Queried with minimum 0.0, so this is the full list for the control mode; its
            // smallest entry, or 0 when empty, is the minimum the mode supports.
            var availablePFs = GetAvailablePulseFrequencies(productData!, settings.SelectedControlMode, 0.0).ToArray();
            var minFrequency = (availablePFs.Length != 0) ? availablePFs.Min() : 0;
            // Deferred Where over an array, re-evaluated on each enumeration inside
            // GetRelevantPulseFrequencyData with the same result.
            IEnumerable<int> filteredPF = availablePFs.Where(x => x >= minLimit);

            SZDouble maxPulseFrequency = isServo ? productData.GeneralData.MaxPulseFrequencyServo : productData.GeneralData.MaxPulseFrequency;

            ConverterPulseFrequencyData pulseFrequencyData = GetRelevantPulseFrequencyData(productData, maxPulseFrequency, converterConfigurationConsequences?.MaxPulseFrequency, converterConfigurationConsequences?.MinPulseFrequency,
                frequencies!, filteredPF, minFrequency, settings);

            LowOutputFrequencyAndIgbtData? lowOutFrequAIgbt = null;
            MotorCurrentsForConverterDimensioning? motorCurrents = null;

            if (_dimensioningSpecifications is not null)
            {
                lowOutFrequAIgbt = _lowOutputFrequencyAndIgbtDataProvider.GetLowOutputFrequencyAndIgbtData(productData.GeneralData.SeriesId, productData.GeneralData.IgbtType, _dimensioningSpecifications, voltageSelection);
                motorCurrents = _lowOutputFrequencyAndIgbtDataProvider.GetMotorCurrents(productData.GeneralData.SeriesId);
            }

            // Null when no catalog data matched; derating then gets no pulse frequency.
            double? pulseFrequency = pulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency.Value;
            // Derating is based on the current without overload when the product has one, else on
            // the rated current.
            double ratedCurrentForDerating = (productData.ElectricalData!.RatedCurrentWoOverload ?? productData.ElectricalData.RatedCurrent).Value;
            DeratingFactors deratingFactors = ConverterDerating.GetDeratingFactors(productData.DeratingCurveData, _portfolioSelectionSettings.AmbientConditions!, ((MotorModulePortfolioSelectionSettings)_portfolioSelectionSettings).SupplyVoltage, _dimensioningSpecifications, lowOutFrequAIgbt?.IgbtDeratingCurves, motorCurrents, pulseFrequency, ratedCurrentForDerating, null);

            SZDouble ratedCurrentWoO = productData.ElectricalData!.RatedCurrentWoOverload ?? productData.ElectricalData!.RatedCurrent!;
            SZDouble ratedPower = productData.ElectricalData!.RatedPower!;
            SZDouble maxCurrent = productData.ElectricalData!.MaxCurrent!;
            // No minimum current is given for motor modules.
            SZDouble? minCurrent = null;
            SZDouble? lowOverloadCurrent = productData.ElectricalData!.LowOverloadCurrent;
            SZDouble? highOverloadCurrent = productData.ElectricalData!.HighOverloadCurrent;
            SZDouble? maxOutputFrequencySetInControlUnit = pulseFrequencyData?.PulseFrequencyCatalogData?.MaxOutputFrequency;
            (ConverterAdjustedData converterAdjustedData, _) = ConverterDerating.CalculateAdjustedData(ratedCurrentWoO, ratedPower, maxCurrent, minCurrent, lowOverloadCurrent, highOverloadCurrent, deratingFactors, maxOutputFrequencySetInControlUnit, maxOutputFrequencyLimit, productData.GeneralData.TypeOfConstruction, _dimensioningSpecifications);
            // Prefers the pulse frequency of the matched catalog entry; without one it falls back
            // to the settings value, which is 0 when there was no config input.
            int? pulseFrequencyForCurrents = ((pulseFrequencyData?.PulseFrequencyCatalogData?.PulseFrequency != null) ? new int?(Convert.ToInt32(pulseFrequencyData!.PulseFrequencyCatalogData!.PulseFrequency!.Value)) : settings?.SelectedPulseFrequency);
            (ConverterCurrentsData converterCurrentsData, _, _) = ConverterCurrentCalculator.CalculateCurrents(motorCurrents, _dimensioningSpecifications, lowOutFrequAIgbt, _simpleLoadCurrents, frequencies!.OutputFrequencyContinuous, converterAdjustedData!.AdjustedRatedCurrent, converterAdjustedData!.AdjustedMaxCurrent, new SZDouble(300), pulseFrequencyForCurrents, _motorData.GetMotorTechnology() == MotorTechnology.Synchron);
            return (converterAdjustedData, converterCurrentsData);
        }

        /// <summary>
        /// Get possible PWM-frequencies for a motor module with given control mode
        /// </summary>
        /// <param name="productData">productData of the motor module - setting</param>
        /// <param name="minimumPermissiblePulseFrequency">minimum pulse frequency required for operating point</param>
        /// <param name="controlMode">software mode Servo / V/Hz / Closed loop, etc.</param>
        private IEnumerable<int> GetPossiblePulseFrequenciesByControlMode(MotorModuleProductData productData, double? minimumPermissiblePulseFrequency, ControlMode? controlMode)
        {
            // With no control mode the database is not queried at all.
            if (!controlMode.HasValue)
            {
                return Array.Empty<int>();
            }

            return _dBAdapterForMotorModules.GetPossiblePulseFrequenciesByControlMode(productData.GeneralData!.OrderNumber, productData.GeneralData!.ShortOptions, productData.GeneralData!.SeriesId, controlMode, minimumPermissiblePulseFrequency);
        }

        /// <summary>
        /// Get possible PWM-frequencies for a motor module with given control mode
        /// </summary>
        /// <param name="productData">productData of the motor module - setting</param>
        /// <param name="controlMode">software mode Servo / V/Hz / Closed loop, etc.</param>
        private IEnumerable<int> GetAvailablePulseFrequencies(MotorModuleProductData productData, ControlMode? controlMode, double? minimumPermissiblePulseFrequency)
        {
            // Unlike GetPossiblePulseFrequenciesByControlMode, this always queries, even for a
            // null control mode.
            return _dBAdapterForMotorModules.GetPossiblePulseFrequenciesByControlMode(productData.GeneralData!.OrderNumber, productData.GeneralData!.ShortOptions, productData.GeneralData!.SeriesId, controlMode, minimumPermissiblePulseFrequency);
        }

        /// <summary>
        /// Get pulse frequency data for motor module
        /// </summary>
        private ConverterPulseFrequencyData GetRelevantPulseFrequencyData(MotorModuleProductData productData, SZDouble pulseFrequencyFactorySetting, SZDouble? maxPulseFrequencyFromOptions, SZDouble? minPulseFrequencyFromOptions, Frequencies frequencies, IEnumerable<int> availablePulseFrequencies, int minSupportedPulseFrequencyByControlMode, ConverterSettings converterSettings)
        {
            // pulseFrequencyFactorySetting receives the product's maximum pulse frequency, servo
            // or standard, from Calculate.
            PulseFrequencyRequirements minMaxLimit = CommonConverterCalculations.GetMinMaxLimitForPulseFrequency(availablePulseFrequencies, _cpuPulseFrequencyLimitForConverter?.GetPulseFrequencyLimit(), maxPulseFrequencyFromOptions, minPulseFrequencyFromOptions, minSupportedPulseFrequencyByControlMode);
            // The rated pulse frequency is chosen from the user's selection, the required and
            // permissible minimums and the factory setting, held within minMaxLimit.
            SZDouble frequency = CommonConverterCalculations.GetRatedPulseFrequency(converterSettings.SelectedPulseFrequency, (SZDouble?)frequencies.MinimumRequiredPulseFrequency, frequencies.MinimumPermissiblePulseFrequency, pulseFrequencyFactorySetting, minMaxLimit);
            // Catalog data, including the maximum output frequency, is read for exactly the chosen
            // rated pulse frequency.
            var pulseFrequencyCatalogData = _dBAdapterForMotorModules.GetPulseFrequencyDataWithMaximumPossibleOutputFrequency(productData.GeneralData!.OrderNumber, productData.GeneralData!.ShortOptions, frequency, productData.GeneralData!.SeriesId, converterSettings?.SelectedControlMode);
            // The option list always starts with 0. A null entry follows only when the factory
            // setting is itself available, then every available frequency. Available {4, 8} with
            // factory 4 gives [0, null, 4, 8]; with factory 6 it gives [0, 4, 8].
            List<int?> list = new List<int?>
                {
                    0
                };
            // The factory setting is compared after an int cast, so any fractional part is dropped
            // before the lookup.
            if (availablePulseFrequencies.Contains((int)pulseFrequencyFactorySetting.Value))
            {
                list.Add(null);
            }

            list.AddRange(availablePulseFrequencies.Select((int x) => (int?)x));
            return new ConverterPulseFrequencyData(pulseFrequencyCatalogData, minMaxLimit, list);
        }
    }
}
