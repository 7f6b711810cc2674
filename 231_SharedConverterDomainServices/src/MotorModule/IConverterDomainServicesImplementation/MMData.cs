/*
 * Wraps one motor module selection, identified by a primary order number, and answers the
 * questions that DC-link, axis, power cable, control unit and product rule code ask about it.
 * Nearly every query starts from GetMotorModuleProductData, which loads the selected product from
 * the motor module database adapter once and keeps it, so an empty order number makes those
 * queries fall back to defaults or null. Voltage queries instead resolve a converter series id,
 * load a representative product for that series through a per-series cache, and hand DC-link and
 * supply voltages from the portfolio settings to MotorVoltageCalculator. Clones copy the settings
 * and configuration input but start with empty caches, and equality compares the selection inputs,
 * not the cached data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Common.PowerCalculation;
using Shared.Converter.DomainServices.Common.VoltageCalculation;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation
{
    public class MMData : BaseConverterData, IMotorModuleData, ICloneable<IMotorModuleData>,
        IMotorModuleDataForDcLink,
        IConverterDataForDclink, ICloneable<IConverterDataForDclink>,
        IConverterDataForAxis, ICloneable<IConverterDataForAxis>,
        IControlModeProviderForAxis, ICloneable<IControlModeProviderForAxis>,
        IConverterDataChecker,
        IConverterDataForPowerCables, ICloneable<IConverterDataForPowerCables>,
        IConverterDataForControlUnit, ICloneable<IConverterDataForControlUnit>
    {
        private readonly IDBAdapterForMotorModules _dbAdapterForMotorModules;
        /// <summary>
        /// Maps the series description text of a product to a module type; the keys must match the
        /// database text exactly, including case and spacing.
        /// </summary>
        private readonly IReadOnlyDictionary<string, MotorModuleType> _motorModuleTypes;
        private readonly CombiInfo _combiInfo;
        private readonly ControlUnitGeneration _controlUnitGeneration;
        /// <summary>
        /// Per-series product cache filled by GetProductDataForSeriesId. It also stores null
        /// results, so a series with no product is queried only once.
        /// </summary>
        private readonly Dictionary<int, MotorModuleProductData> _cachedProductDataForSeriesIds;
        /// <summary>
        /// Lazily filled by GetRelevantConverterSeriesInfos; once set, later calls return this same
        /// list.
        /// </summary>
        private IReadOnlyList<ConverterSeriesInfo> _converterSeriesInfos;
        /// <summary>
        /// The product for PrimaryOrderNumber. Only a non-null result is kept, so a failed lookup
        /// is repeated on the next call.
        /// </summary>
        private MotorModuleProductData _cachedProduct;

        public MMData(IDBAdapterForDcLink dbAdapterForDcLink,
            IDBAdapterForMotorModules dbAdapterForMotorModules,
            IConfigurator configurator,
            IConfigInputBuilder configInputBuilder,
            string primaryOrderNumber,
            ControlUnitGeneration controlUnitGeneration,
            IDBAdapterForPortfolioSelection portfolioSelectionQueries,
            MotorModulePortfolioSelectionSettings portfolioSelectionSettings,
            int? selectedOrAssumedConverterId,
            ControlMode selectedControlMode,
            CombiInfo combiInfo)
            : base(dbAdapterForDcLink, portfolioSelectionQueries, configurator, configInputBuilder, primaryOrderNumber, selectedOrAssumedConverterId, selectedControlMode)
        {
            _dbAdapterForMotorModules = dbAdapterForMotorModules;
            PortfolioSelectionSettings = portfolioSelectionSettings;
            // Strings not listed here resolve to the enum default in GetMotorModuleType.
            _motorModuleTypes = new Dictionary<string, MotorModuleType>()
            {
                { "Single Motor Module", MotorModuleType.Single },
                { "Double Motor Module", MotorModuleType.Double }
            };
            // Starts empty for every instance, including clones, so each instance reloads series
            // products on first use.
            _cachedProductDataForSeriesIds = new Dictionary<int, MotorModuleProductData>();
            _combiInfo = combiInfo;
            _controlUnitGeneration = controlUnitGeneration;
        }

        protected MotorModulePortfolioSelectionSettings PortfolioSelectionSettings { get; }

        public ConverterDataForProductRuleValidation GetConverterDataForProductRuleValidation()
        {
            // With no product, null general data is passed on, and the DC-link lookup then decides
            // whether any data comes back.
            var motorModuleProductData = GetMotorModuleProductData();
            var dcLinkDataForConverter = GetDcLinkDataForConverter(motorModuleProductData?.GeneralData);
            if (dcLinkDataForConverter == null)
            {
                // No DC-link data: only the product-present flag is real; DC-link support and the
                // frame size restriction become false, the voltage limits null and the logical
                // group 0.
                return new ConverterDataForProductRuleValidation(motorModuleProductData != null, false, null, null, false, null, null, 0);
            }
            // Line voltage limits are read for both the 400 V 50 Hz and 480 V 60 Hz standard
            // supply systems; with no product the series id 0 is used for the lookup.
            return new ConverterDataForProductRuleValidation(motorModuleProductData != null, dcLinkDataForConverter.DcLinkSupport, motorModuleProductData?.GeneralData.FrameSize, dcLinkDataForConverter.NumberOfAssignedFCs, dcLinkDataForConverter.LowVoltageFrameSizeRestriction,
                                                             PortfolioSelectionQueries.GetConverterPMLineVoltageLimits(motorModuleProductData?.GeneralData.SeriesId ?? 0, StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz),
                                                             PortfolioSelectionQueries.GetConverterPMLineVoltageLimits(motorModuleProductData?.GeneralData.SeriesId ?? 0, StandardSupplySystem.StdSupplySystem__480V_3AC_60Hz),
                                                             dcLinkDataForConverter.DcLinkLogicalGroup);
        }

        public bool IsInternalOnCombi()
        {
            return _combiInfo.IsInternal;
        }

        public int GetDcLinkLogicalGroup()
        {
            var motorModuleProductData = GetMotorModuleProductData();
            var dcLinkDataForConverter = GetDcLinkDataForConverter(motorModuleProductData?.GeneralData);
            // Group 0 stands for "no DC-link data".
            return dcLinkDataForConverter?.DcLinkLogicalGroup ?? 0;
        }

        public double GetDcLinkVoltage()
        {
            // Comes straight from the portfolio settings, not from the product data.
            return PortfolioSelectionSettings.DcLinkVoltage;
        }

        /// <summary>
        /// Both arguments are ignored; the result is the same as the parameterless overload.
        /// </summary>
        public double GetDcLinkVoltage(double? permanentlyDivergentSupplyVoltage, double? lineVoltageWithSTF)
        {
            return GetDcLinkVoltage();
        }

        public ConverterDataForAssignment GetConverterDataForAssignment()
        {
            // Each of the three calls reads the cached product or settings separately; the frame
            // size is null when no product is selected.
            return new ConverterDataForAssignment(GetFrameSizeOfSelectedConverter(),
                                                  GetDcLinkLogicalGroup(),
                                                  GetDcLinkVoltage());
        }

        public CoolingMethod GetCoolingMethod()
        {
            // With no selected product the defaults are air cooling and chassis construction.
            return GetMotorModuleProductData()?.GeneralData.CoolingMethod ?? CoolingMethod.AirCooled;
        }

        public TypeOfConstruction GetTypeOfConstruction()
        {
            return GetMotorModuleProductData()?.GeneralData.TypeOfConstruction ?? TypeOfConstruction.Chassis;
        }

        public ConverterDataForSeriesCombination GetConverterDataForSeriesCombination()
        {
            return new ConverterDataForSeriesCombination(GetSelectedConverterSeriesId(),
                                                         GetRatedPowerOfSelectedConverter(),
                                                         GetFrameSizeOfSelectedConverter());
        }

        public ConverterDataForDcLinkDimSpec GetConverterDataForDcLinkDimSpec()
        {
            // Passes null general data when no product is selected and leaves the handling of that
            // case to the base class.
            return GetConverterDataForDcLinkDimSpec(GetMotorModuleProductData()?.GeneralData);
        }

        public MotorModuleType GetMotorModuleType()
        {
            // A missing product or description becomes an empty string, which is not a key, so the
            // default type results. Example: "Double Motor Module" gives Double.
            var motorModuleTypeDto = GetMotorModuleProductData()?.GeneralData?.SeriesDescription ?? string.Empty;
            return _motorModuleTypes.GetValueOrDefault(motorModuleTypeDto);
        }

        public SeriesType GetSeriesType()
        {
            // Dereferences the product without a null check, so callers must have a resolvable
            // primary order number.
            return GetMotorModuleProductData().GeneralData.SeriesType;
        }

        public ConverterDataForArrangement? GetConverterDataForArrangement()
        {
            // Returns null rather than a partial object when no product is selected.
            var motorModuleProductData = GetMotorModuleProductData();
            if (motorModuleProductData == null)
            {
                return null;
            }
            // All values except the DC-link current are read as required; DcLinkCurrent alone may
            // be missing and is passed on as null.
            return new MotorModuleDataForArrangement(motorModuleProductData.ElectricalData.RatedPower.Value, motorModuleProductData.ElectricalData.MaxCurrent.Value,
                motorModuleProductData.ElectricalData.RatedCurrent.Value, motorModuleProductData.ElectricalData.DcLinkCurrent?.Value, motorModuleProductData.GeneralData.FrameSize,
                motorModuleProductData.GeneralData.OrderNumber, motorModuleProductData.GeneralData.ProductDimensions, motorModuleProductData.ElectricalData.DCLinkCurrentCarryingCapacity,
                motorModuleProductData.ElectricalData.ElectronicsCurrentConsumption24V.Value, motorModuleProductData.GeneralData.TypeOfConstruction);
        }

        /// <summary>
        /// Looks the product up by order number, series and control unit generation, then asks for
        /// the pulse frequencies using the product's own order number, short options and series id,
        /// so the returned set depends on the stored product and not on the caller's spelling.
        /// </summary>
        public IEnumerable<int> GetPossiblePulseFrequenciesByControlMode(string orderNumber, int seriesId, double? minimumPermissiblePulseFrequency,
                                                                         ControlMode? controlMode, ControlUnitGeneration controlUnitGeneration)
        {
            // Empty or null order number: no frequencies, and no database access.
            if (!string.IsNullOrEmpty(orderNumber))
            {
                var product = _dbAdapterForMotorModules.GetConverter(orderNumber, seriesId, controlUnitGeneration);
                if (product == null)
                {
                    // An unknown product also gives an empty set rather than null.
                    return Array.Empty<int>();
                }
                return _dbAdapterForMotorModules.GetPossiblePulseFrequenciesByControlMode(product.GeneralData.OrderNumber, product.GeneralData.ShortOptions,
                                                                                          product.GeneralData.SeriesId, controlMode, minimumPermissiblePulseFrequency);
            }
            return Array.Empty<int>();
        }

        public IEnumerable<int> GetPossiblePulseFrequenciesByControlMode(string orderNumber, int seriesId, double? minimumPermissiblePulseFrequency,
                                                                         ControlMode? controlMode)
        {
            // Uses ControlUnitGeneration.None instead of the generation this instance was built
            // with.
            return GetPossiblePulseFrequenciesByControlMode(orderNumber, seriesId, minimumPermissiblePulseFrequency, controlMode, ControlUnitGeneration.None);
        }

        public CalculatedVoltages GetCalculatedVoltages()
        {
            // The explicit selection wins; otherwise the first relevant series is used. If neither
            // exists, null is passed and the default voltages are returned.
            var converterSeriesId = SelectedConverterId ?? GetRelevantConverterSeriesInfos().FirstOrDefault()?.SeriesId;
            return GetCalculatedVoltages(converterSeriesId);
        }

        public CalculatedVoltages GetCalculatedVoltages(SZDouble? permanentlyDivergentSupplyVoltage, double? lineVoltageWithSTF)
        {
            // Both arguments are ignored, and unlike the parameterless overload there is no
            // fallback to the first relevant series.
            return GetCalculatedVoltages(SelectedConverterId);
        }

        public (CalculatedVoltages ActiveVoltages, List<CalculatedVoltages> AllVoltages) GetAllCalculatedVoltages()
        {
            // Stays null when no converter is selected, so callers get only the list in that case.
            CalculatedVoltages? relevantCalculatedVoltage = null;
            if (SelectedConverterId != null)
            {
                relevantCalculatedVoltage = GetCalculatedVoltages(SelectedConverterId);
            }
            var allSupportedCalculatedVoltages = new List<CalculatedVoltages>();
            // One entry per relevant series, in the order the adapter returned them, each computed
            // through the per-series product cache.
            foreach (var item in GetRelevantConverterSeriesInfos())
            {
                allSupportedCalculatedVoltages.Add(GetCalculatedVoltages(item.SeriesId));
            }
            return (relevantCalculatedVoltage, allSupportedCalculatedVoltages);
        }

        public CalculatedVoltages GetVoltagesForConverterSeriesId(int? converterSeriesId)
        {
            return GetCalculatedVoltages(converterSeriesId);
        }

        /// <summary>
        /// Gives DefaultVPMValue for a missing series id and for a series without product data;
        /// otherwise the product's maximum DC-link voltage.
        /// </summary>
        public double GetMaxDCLinkVoltage(int? converterSeriesId)
        {
            if (converterSeriesId == null)
            {
                return DefaultVPMValue;
            }
            var productData = GetProductDataForSeriesId(converterSeriesId.Value);
            if (productData == null)
            {
                return DefaultVPMValue;
            }
            return productData.ElectricalData.MaxDCLinkVoltage.Value;
        }

        public IOrderNumbersForOptionCombinationValidation GetOrderNumbersForOptionCombinationValidation(CancellationToken cancellationToken)
        {
            // The configuration status may be null; the three consequence lookups then run on a
            // null consequence list.
            var status = GetConfigurationStatus(cancellationToken);
            var controlUnitOrderNumber = (status?.ConfigurationConsequence).GetStringLimit(ConfigurationConsequenceList.ControlUnit);
            var brakeRelaysOrderNumber = (status?.ConfigurationConsequence).GetStringLimit(ConfigurationConsequenceList.BrakeRelays);
            var vpmOrderNumber = (status?.ConfigurationConsequence).GetStringLimit(ConfigurationConsequenceList.VPM);

            // The power module order number is always the primary order number, whatever the
            // configuration result is.
            return new OrderNumbersForOptionCombinationValidation(converterOrPmOrderNumber: PrimaryOrderNumber,
                                                                  cuOrderNumber: controlUnitOrderNumber,
                                                                  brakeRelayOrderNumber: brakeRelaysOrderNumber,
                                                                  vpmOrderNumber: vpmOrderNumber);
        }

        /// <summary>
        /// Converts motor power into required infeed power using the module efficiency. Without a
        /// product, or without an efficiency value, the motor powers are returned unchanged.
        /// </summary>
        public (double? infeedPowerMotoring, double? infeedPowerRegenerative) GetRequiredInfeedPower(double? maximumMotorPower, double? maximumRegenerativeMotorPower)
        {
            var motorModuleProductData = GetMotorModuleProductData();
            if (motorModuleProductData != null)
            {
                if (motorModuleProductData.ElectricalData.Efficiency.HasValue)
                {
                    return PowerCurveCalculations.DeterminePowerDataForRampup(maximumMotorPower, maximumRegenerativeMotorPower,
                                                                              motorModuleProductData.ElectricalData.Efficiency.Value.Value);
                }
            }
            return (maximumMotorPower, maximumRegenerativeMotorPower);
        }

        public bool IsConverterSeriesAvailable(int converterSeriesId)
        {
            return _dbAdapterForMotorModules.IsConverterSeriesAvailable(converterSeriesId);
        }

        public IntegratedConverterData? GetIntegratedConverterData(string orderNumber)
        {
            return null;
        }

        public IReadOnlyList<ConverterSeriesInfo> GetRelevantConverterSeriesInfos()
        {
            // Loaded on first call using the current portfolio settings; later changes to those
            // settings do not refresh the list.
            if (_converterSeriesInfos == null)
            {
                _converterSeriesInfos = _dbAdapterForMotorModules.GetRelevantConvertersSeriesInformation(PortfolioSelectionSettings);
            }
            return _converterSeriesInfos;
        }

        /// <summary>
        /// Bypasses _cachedProduct and uses the given control unit generation, so it can look up
        /// products other than the selected one.
        /// </summary>
        public bool TryGetProductData(string orderNumber, ControlUnitGeneration controlUnitGeneration, out MotorModuleProductData? motorModuleProductData)
        {
            motorModuleProductData = _dbAdapterForMotorModules.GetConverter(orderNumber, controlUnitGeneration);
            return motorModuleProductData != null;
        }

        public IEnumerable<MotorModuleProductData> GetMotorModules(ProductFilterSettings productFilterSettings, MotorModulePortfolioSelectionSettings portfolioSelectionSettings)
        {
            // Filters use the arguments given, but the control unit generation is always this
            // instance's.
            return _dbAdapterForMotorModules.GetRelevantConverters(productFilterSettings, portfolioSelectionSettings, _controlUnitGeneration);
        }

        public bool IsConverterSelected()
        {
            // False both when no order number is set and when the order number is not found.
            return GetMotorModuleProductData() != null;
        }

        public int? GetSelectedConverterSeriesId()
        {
            return GetMotorModuleProductData()?.GeneralData.SeriesId;
        }

        public int? GetConverterSeriesIdForCombination()
        {
            // For a combination the combi series id replaces the product's series id, even when no
            // product is selected.
            var converterSeriesId = GetSelectedConverterSeriesId();
            if (_combiInfo.IsCombi)
            {
                converterSeriesId = _combiInfo.SeriesId;
            }
            return converterSeriesId;
        }

        public SZDouble? GetRatedPowerOfSelectedConverter()
        {
            return GetMotorModuleProductData()?.ElectricalData.RatedPower;
        }

        public SZDouble? GetRatedCurrentOfSelectedConverter()
        {
            return GetMotorModuleProductData()?.ElectricalData.RatedCurrent;
        }

        public SZDouble? GetDcLinkCapacitance()
        {
            return GetMotorModuleProductData()?.ElectricalData?.DcLinkCapacity;
        }

        public string GetFrameSizeOfSelectedConverter()
        {
            return GetMotorModuleProductData()?.GeneralData.FrameSize;
        }

        public SZDouble GetLowestSupplyVoltage()
        {
            // Read from the settings, independent of any selected product.
            return PortfolioSelectionSettings.ConverterVoltageData.PermanentlyDivergentSupplyVoltage;
        }

        public double GetTerminalVoltage()
        {
            // Uses the selected product's series id, not SelectedConverterId, so with no
            // resolvable product the default voltages apply.
            var converterSeriesId = GetSelectedConverterSeriesId();
            var voltages = GetCalculatedVoltages(converterSeriesId);
            return voltages.TerminalVoltage;
        }

        public SZDouble? GetRelevantConverterCurrent()
        {
            // Same value as the rated current; the rated current is the relevant one for motor
            // modules.
            return GetMotorModuleProductData()?.ElectricalData.RatedCurrent;
        }

        public int? GetDefaultIpProtectionLevel()
        {
            return null;
        }

        /// <summary>
        /// The ContainsKey check also matches stored nulls, so a series that had no product returns
        /// null again without a new query.
        /// </summary>
        private MotorModuleProductData? GetProductDataForSeriesId(int converterSeriesId)
        {
            if (_cachedProductDataForSeriesIds.ContainsKey(converterSeriesId))
            {
                return _cachedProductDataForSeriesIds[converterSeriesId];
            }
            // The lookup uses the portfolio settings and this instance's control unit generation
            // to pick a representative product for the series.
            var motorModuleProductData = _dbAdapterForMotorModules.GetConverter(converterSeriesId, PortfolioSelectionSettings, _controlUnitGeneration);
            _cachedProductDataForSeriesIds.Add(converterSeriesId, motorModuleProductData);
            return _cachedProductDataForSeriesIds[converterSeriesId];
        }

        private CalculatedVoltages GetCalculatedVoltages(int? converterSeriesId)
        {
            // The fallback voltages are derived from the permanently divergent supply voltage, or
            // from 0 when the settings or voltage data are missing.
            var voltages = MotorVoltageCalculator.GetDefaultMotorVoltagesFromPermanentlyDivergentSupplyVoltage(PortfolioSelectionSettings?.ConverterVoltageData?.PermanentlyDivergentSupplyVoltage ?? new SZDouble(0));
            MotorModuleProductData? product;
            if (converterSeriesId != null)
            {
                product = GetProductDataForSeriesId(converterSeriesId.Value);
            }
            else
            {
                return voltages;
            }
            if (product == null)
            {
                return voltages;
            }
            var generalData = product.GeneralData;
            // Only the series id and series name from the product are passed on; the rest of the
            // product data does not affect the voltages.
            var converterSeriesInfo = new ConverterSeriesInfo(generalData.SeriesId, generalData.Series);
            // The terminal voltage is calculated from the DC-link voltage (0 if the settings are
            // missing) and the DC-link voltage with STF.
            return MotorVoltageCalculator.CalculateTerminalVoltageFromDcLinkVoltage(PortfolioSelectionSettings?.DcLinkVoltage ?? 0,
                                                                          PortfolioSelectionSettings?.ConverterVoltageData?.DcLinkVoltageWithSTF, converterSeriesInfo);
        }

        private MotorModuleProductData? GetMotorModuleProductData()
        {
            // Nothing is looked up while the primary order number is empty, so those instances
            // always report "no product".
            if (_cachedProduct == null && !string.IsNullOrEmpty(PrimaryOrderNumber))
            {
                _cachedProduct = _dbAdapterForMotorModules.GetConverter(PrimaryOrderNumber, _controlUnitGeneration);
            }
            return _cachedProduct;
        }

        /// <summary>
        /// Every interface-specific Clone below returns the same kind of copy through
        /// CloneInternal.
        /// </summary>
        public IMotorModuleData Clone()
        {
            return CloneInternal();
        }

        IConverterDataForDclink ICloneable<IConverterDataForDclink>.Clone()
        {
            return CloneInternal();
        }

        IConverterDataForPowerCables ICloneable<IConverterDataForPowerCables>.Clone()
        {
            return CloneInternal();
        }

        IConverterDataForAxis ICloneable<IConverterDataForAxis>.Clone()
        {
            return CloneInternal();
        }

        IControlModeProviderForAxis ICloneable<IControlModeProviderForAxis>.Clone()
        {
            return CloneInternal();
        }

        IConverterDataForControlUnit ICloneable<IConverterDataForControlUnit>.Clone()
        {
            return CloneInternal();
        }

        private MMData CloneInternal()
        {
            // Adapters, configurator, query object and combi info are shared with the copy; the
            // configuration input builder and portfolio settings are passed through their own
            // Clone. The caches are not copied.
            return new MMData(DbAdapterForDcLink, _dbAdapterForMotorModules, Configurator, ConfigInputBuilder?.Clone(), PrimaryOrderNumber, _controlUnitGeneration,
                              PortfolioSelectionQueries, PortfolioSelectionSettings?.Clone(), SelectedConverterId, SelectedControlMode, _combiInfo);
        }

        /// <summary>
        /// Two instances are equal when their base state and all construction inputs match; cached
        /// product data is not compared.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is not MMData mmData)
            {
                return false;
            }
            if (ReferenceEquals(this, mmData))
            {
                return true;
            }
            if (!base.Equals(mmData))
            {
                return false;
            }
            if (!string.Equals(PrimaryOrderNumber, mmData.PrimaryOrderNumber))
            {
                return false;
            }
            // Assumes PortfolioSelectionSettings is not null on this instance.
            if (!PortfolioSelectionSettings.ObjectsEqual(mmData.PortfolioSelectionSettings))
            {
                return false;
            }
            if (SelectedControlMode != mmData.SelectedControlMode)
            {
                return false;
            }
            if (!_combiInfo.ObjectsEqual(mmData._combiInfo))
            {
                return false;
            }
            if (_controlUnitGeneration != mmData._controlUnitGeneration)
            {
                return false;
            }
            return SelectedConverterId.ObjectsEqual(mmData.SelectedConverterId);
        }

        public override int GetHashCode()
        {
            // Mixes in the same fields that Equals compares, together with the base hash.
            var hashCode = new HashCode();
            hashCode.Add(base.GetHashCode());
            hashCode.Add(PrimaryOrderNumber);
            hashCode.Add(PortfolioSelectionSettings);
            hashCode.Add(SelectedConverterId);
            hashCode.Add(SelectedControlMode);
            hashCode.Add(_combiInfo);
            hashCode.Add(_controlUnitGeneration);
            return hashCode.ToHashCode();
        }

        public IEnumerable<ControlMode> GetSupportedControlModes()
        {
            // With no primary order number the base class defaults are reported, rather than an
            // empty list.
            if (!IsBaseTypeSelected())
            {
                return DefaultSupportedControlModes;
            }
            var motorModuleProductData = GetMotorModuleProductData();
            if (motorModuleProductData == null)
            {
                // An order number that does not resolve to a product supports no control modes.
                return Enumerable.Empty<ControlMode>();
            }
            return _dbAdapterForMotorModules.GetSupportedControlModes(motorModuleProductData.GeneralData.OrderNumber, motorModuleProductData.GeneralData.ShortOptions, motorModuleProductData.GeneralData.SeriesId);
        }

        public bool IsBaseTypeSelected()
        {
            return !string.IsNullOrEmpty(PrimaryOrderNumber);
        }

        public bool IsAvailableInDatabase()
        {
            // An empty selection counts as available; only a set but unknown order number gives
            // false.
            return !IsBaseTypeSelected() || GetMotorModuleProductData() != null;
        }

        public SZDouble GetPulseFrequencyFactorySetting(bool isServo)
        {
            var motorModuleProductData = GetMotorModuleProductData();
            // Servo mode reads the servo-specific maximum pulse frequency, other modes the general
            // one.
            var motorModulePulseFrequency = isServo ? motorModuleProductData?.GeneralData?.MaxPulseFrequencyServo : motorModuleProductData?.GeneralData?.MaxPulseFrequency;

            if (motorModulePulseFrequency == null)
            {
                // A missing product or frequency gives 0 rather than null.
                return new SZDouble(0);
            }

            return motorModulePulseFrequency.Value;
        }

        public IEnumerable<ControlMode> GetSupportedControlModes(string orderNumber, string shortOptions, int seriesId)
        {
            return _dbAdapterForMotorModules.GetSupportedControlModes(orderNumber, shortOptions, seriesId);
        }

        public double? GetThermalTimeConstant()
        {
            var motorModuleProductData = GetMotorModuleProductData();

            if (motorModuleProductData?.ThermalTimeConstant == null)
            {
                return null;
            }

            // The first Value unwraps the nullable, the second reads the number inside it.
            return motorModuleProductData.ThermalTimeConstant.Value.Value;
        }

        public bool IsDoubleMotorModule()
        {
            // False also when no product is selected, as long as the enum default is not Double.
            return GetMotorModuleType() == MotorModuleType.Double;
        }

        public string GetSeriesNameShort()
        {
            // Empty string when no product or no short name exists.
            return GetMotorModuleProductData()?.GeneralData?.SeriesNameShort ?? string.Empty;
        }

        /// <summary>
        /// Null for a missing product or missing electrical data, otherwise the plain rated current
        /// value.
        /// </summary>
        public double? GetRatedCurrent()
        {
            var motorModuleProductData = GetMotorModuleProductData();
            if (motorModuleProductData == null)
            {
                return null;
            }
            var electricalData = motorModuleProductData.ElectricalData;
            if (electricalData == null)
            {
                return null;
            }
            return electricalData.RatedCurrent.Value;
        }

        /// <summary>
        /// Same null handling as GetRatedCurrent, returning the maximum current.
        /// </summary>
        public double? GetMaxCurrent()
        {
            var motorModuleProductData = GetMotorModuleProductData();
            if (motorModuleProductData == null)
            {
                return null;
            }
            var electricalData = motorModuleProductData.ElectricalData;
            if (electricalData == null)
            {
                return null;
            }
            return electricalData.MaxCurrent.Value;
        }

        public ControlUnitGeneration GetControlUnitGeneration()
        {
            // The generation fixed at construction, which is used for every product lookup except
            // the explicit-argument overloads.
            return _controlUnitGeneration;
        }
    }
}
