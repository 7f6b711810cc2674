/*
 * Wraps a frequency-converter selection (a product id plus portfolio settings) and answers
 * questions from DC-link, axis, power-cable and control-unit code about that converter. Product
 * data is read lazily through the frequency-converter database adapter and cached in two places:
 * one slot for the selected product and one per-series dictionary used when only a series id is
 * known. Voltage results come from MotorVoltageCalculator. When no product resolves, they fall
 * back either to a series-based calculation or to defaults derived from the permanently divergent
 * supply voltage. Clones share the adapters but get copies of the settings and config builder, and
 * start with empty caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation;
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
using Siemens.Sizer.UnitHandling;

namespace Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;

public class FCData : BaseConverterData, IFreqConvData, IConverterDataForDclink, IConverterDataForAxis,
    IControlModeProviderForAxis, IConverterDataForPowerCables, IConverterDataForControlUnit
{
    /// <summary>
    /// Adapter behind every product lookup in this class, including the by-id, by-series and
    /// by-order-number queries.
    /// </summary>
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
    /// <summary>
    /// Per-series cache filled by GetProductDataForSeriesId. It also stores null results, so a
    /// series missing from the database is queried only once.
    /// </summary>
    private readonly Dictionary<int, FreqConvProductData> _cachedProductDataForSeriesIds;
    /// <summary>
    /// Lazily loaded by GetRelevantConverterSeriesInfos and kept for the lifetime of this instance.
    /// </summary>
    private IReadOnlyList<ConverterSeriesInfo>? _converterSeriesInfos;
    /// <summary>
    /// Cache for the ProductId lookup. Because it is filled with ??=, a null result is not
    /// remembered and the next call queries again.
    /// </summary>
    private FreqConvProductData? _cachedProduct;

    public FreqConvProductId? ProductId { get; }
    protected FreqConvPortfolioSelectionSettings? PortfolioSelectionSettings { get; }

    public FCData(
        IDBAdapterForFreqConv dbAdapterForFreqConv,
        IDBAdapterForPortfolioSelection portfolioSelectionQueries,
        IDBAdapterForDcLink dbAdapterForDcLink,
        IConfigurator configurator,
        IConfigInputBuilder? configInputBuilder,
        string? primaryOrderNumber,
        FreqConvProductId productId,
        FreqConvPortfolioSelectionSettings? portfolioSelectionSettings,
        int? selectedOrAssumedFcId,
        ControlMode selectedControlMode)
        : base(dbAdapterForDcLink, portfolioSelectionQueries, configurator, configInputBuilder, primaryOrderNumber, selectedOrAssumedFcId, selectedControlMode)
    {
        _dbAdapterForFreqConv = dbAdapterForFreqConv;
        ProductId = productId;
        PortfolioSelectionSettings = portfolioSelectionSettings;
        // Both caches start empty so the first access to each goes to the database. CloneInternal
        // relies on this, because its copies begin cold.
        _cachedProductDataForSeriesIds = new Dictionary<int, FreqConvProductData>();
        _converterSeriesInfos = null;
    }

    /// <summary>
    /// Bundles product and DC-link facts for rule checks. When no DC-link data exists, it returns
    /// only the product-found flag, with false flags, null limits and group 0. Otherwise it asks
    /// for line-voltage limits for both standard supply systems (400 V 50 Hz and 480 V 60 Hz),
    /// using series id 0 when no product resolved.
    /// </summary>
    public ConverterDataForProductRuleValidation GetConverterDataForProductRuleValidation()
    {
        var freqConvProductData = GetFreqConvProductData();
        var dcLinkData = GetDcLinkDataForConverter(freqConvProductData?.GeneralData);

        if (dcLinkData == null)
            return new ConverterDataForProductRuleValidation(freqConvProductData != null, false, null, null, false,
                null, null, 0);

        return new ConverterDataForProductRuleValidation(freqConvProductData != null, dcLinkData.DcLinkSupport,
            freqConvProductData?.GeneralData.FrameSize, dcLinkData.NumberOfAssignedFCs,
            dcLinkData.LowVoltageFrameSizeRestriction,
            PortfolioSelectionQueries.GetConverterPMLineVoltageLimits(
                freqConvProductData?.GeneralData.SeriesId ?? 0, StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz), PortfolioSelectionQueries
                .GetConverterPMLineVoltageLimits(freqConvProductData?.GeneralData.SeriesId ?? 0,
                    StandardSupplySystem.StdSupplySystem__480V_3AC_60Hz),
            dcLinkData.DcLinkLogicalGroup);
    }

    /// <summary>
    /// Returns 0 when either the product or its DC-link data cannot be found.
    /// </summary>
    public int GetDcLinkLogicalGroup()
    {
        var freqConvProductData = GetFreqConvProductData();
        var dcLinkData = GetDcLinkDataForConverter(freqConvProductData?.GeneralData);

        return dcLinkData?.DcLinkLogicalGroup ?? 0;
    }

    /// <summary>
    /// Returns NaN rather than null when no voltages could be calculated, so callers must test with
    /// double.IsNaN.
    /// </summary>
    public double GetDcLinkVoltage()
    {
        return GetCalculatedVoltages()?.DcLinkVoltage ?? double.NaN;
    }

    public double GetDcLinkVoltage(double? permanentlyDivergentSupplyVoltage, double? lineVoltageWithSTF)
    {
        // A null supply voltage is passed on as null, so GetCalculatedVoltages falls back to the
        // value in the portfolio settings.
        SZDouble? supplyVoltage = permanentlyDivergentSupplyVoltage.HasValue
            ? new SZDouble(permanentlyDivergentSupplyVoltage.Value)
            : null;
        return GetCalculatedVoltages(supplyVoltage, lineVoltageWithSTF)?.DcLinkVoltage ??
               double.NaN;
    }

    public ConverterDataForAssignment? GetConverterDataForAssignment()
    {
        return new ConverterDataForAssignment(GetFrameSizeOfSelectedConverter(), GetDcLinkLogicalGroup(),
            GetDcLinkVoltage());
    }

    public CoolingMethod GetCoolingMethod()
    {
        // Reports UNKNOWN whenever no primary order number is set, even if ProductId alone would
        // resolve a product.
        if (PrimaryOrderNumber == null) return CoolingMethod.UNKNOWN;

        return GetFreqConvProductData()?.GeneralData.CoolingMethod ?? CoolingMethod.UNKNOWN;
    }

    public Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction GetTypeOfConstruction()
    {
        if (PrimaryOrderNumber == null) return Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction.Unknown;

        return GetFreqConvProductData()?.GeneralData.TypeOfConstruction ?? Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction.Unknown;
    }

    public ConverterDataForArrangement? GetConverterDataForArrangement()
    {
        var freqConvProductData = GetFreqConvProductData();

        // No arrangement data is produced without a resolved product. RatedPower.Value is then
        // read directly.
        if (freqConvProductData == null) return null;

        return new ConverterDataForArrangement(freqConvProductData.ElectricalData.RatedPower.Value,
            freqConvProductData.GeneralData.FrameSize, freqConvProductData.GeneralData.OrderNumber,
            freqConvProductData.GeneralData.ProductDimensions,
            freqConvProductData.GeneralData.TypeOfConstruction);
    }

    public ConverterDataForSeriesCombination GetConverterDataForSeriesCombination()
    {
        return new ConverterDataForSeriesCombination(GetSelectedConverterSeriesId(), GetRatedPowerOfSelectedConverter(),
            GetFrameSizeOfSelectedConverter());
    }

    public ConverterDataForDcLinkDimSpec GetConverterDataForDcLinkDimSpec()
    {
        return GetConverterDataForDcLinkDimSpec(GetFreqConvProductData()?.GeneralData);
    }

    public CalculatedVoltages? GetCalculatedVoltages()
    {
        // Requires PortfolioSelectionSettings to be non-null; the null-forgiving operator means a
        // null value throws here.
        return GetCalculatedVoltages(PortfolioSelectionSettings!.ConverterVoltageData.PermanentlyDivergentSupplyVoltage,
            PortfolioSelectionSettings!.ConverterVoltageData.LineVoltageWithSTF);
    }

    public CalculatedVoltages? GetCalculatedVoltages(SZDouble? permanentlyDivergentSupplyVoltage,
        double? lineVoltageWithSTF)
    {
        var fcData = GetFreqConvProductData();

        // Without a resolved product, the result comes from a series instead. It uses the selected
        // converter id, or, when that is null or -1, the first relevant series. An empty series
        // list gives -1, which the private overload turns into default voltages.
        if (fcData == null)
        {
            var selectedConverterSeriesId = SelectedConverterId;
            if (selectedConverterSeriesId == null || selectedConverterSeriesId == -1)
                selectedConverterSeriesId = GetRelevantConverterSeriesInfos().FirstOrDefault()?.SeriesId ?? -1;
            return GetCalculatedVoltages(selectedConverterSeriesId);
        }

        // Arguments left null by the caller are filled from the portfolio settings, so an explicit
        // value always overrides the stored one.
        permanentlyDivergentSupplyVoltage ??= PortfolioSelectionSettings!.ConverterVoltageData
            .PermanentlyDivergentSupplyVoltage;
        lineVoltageWithSTF ??= PortfolioSelectionSettings!.ConverterVoltageData.LineVoltageWithSTF;

        // Like the series-id path, the STF line voltage is ignored (NaN) unless the product's
        // DC-link controller flag is true.
        return MotorVoltageCalculator.GetCalculatedMotorVoltages((SZDouble)permanentlyDivergentSupplyVoltage,
            fcData.ElectricalData.ReferenceVoltage, fcData.ElectricalData.OutputVoltageWithoutPulseEdgeModulation,
            fcData.ElectricalData.DCLinkVoltage,
            fcData.ElectricalData.DCLinkControlled == true ? (double)lineVoltageWithSTF : double.NaN,
            new ConverterSeriesInfo(fcData.GeneralData.SeriesId, fcData.GeneralData.Series));
    }

    public (CalculatedVoltages?, List<CalculatedVoltages>) GetAllCalculatedVoltages()
    {
        // Stays null when no product resolves; the list below is filled independently of it.
        CalculatedVoltages? calculatedVoltages = null;
        var fcData = GetFreqConvProductData();

        if (fcData != null)
        {
            // Unlike the single-result overload, STF use here goes through
            // IsLineVoltageWithSTFEnabledAndDCLinkContorllerHasValue. That requires both a
            // configured STF voltage and DCLinkControlled being true.
            var vltPermanentlyDivergentSupplyVoltage =
                PortfolioSelectionSettings!.ConverterVoltageData.PermanentlyDivergentSupplyVoltage;
            var lineVoltageWithSTF = PortfolioSelectionSettings!.ConverterVoltageData.LineVoltageWithSTF;

            calculatedVoltages = MotorVoltageCalculator.GetCalculatedMotorVoltages(
                vltPermanentlyDivergentSupplyVoltage,
                fcData.ElectricalData.ReferenceVoltage, fcData.ElectricalData.OutputVoltageWithoutPulseEdgeModulation,
                fcData.ElectricalData.DCLinkVoltage,
                IsLineVoltageWithSTFEnabledAndDCLinkContorllerHasValue(fcData) ? lineVoltageWithSTF : double.NaN,
                new ConverterSeriesInfo(fcData.GeneralData.SeriesId, fcData.GeneralData.Series));
        }

        var allPossibleCalculatedVoltages = new List<CalculatedVoltages>();

        var selectedConverterSeriesId = SelectedConverterId;

        // Per-series voltages are computed only while no converter series is chosen (id null or
        // -1). Once a series is selected, the returned list is empty.
        if (selectedConverterSeriesId == null || selectedConverterSeriesId == -1)
        {
            foreach (var seriesInfo in GetRelevantConverterSeriesInfos())
            {
                allPossibleCalculatedVoltages.Add(GetCalculatedVoltages(seriesInfo.SeriesId));
            }
        }

        return new(calculatedVoltages, allPossibleCalculatedVoltages);
    }

    public IOrderNumbersForOptionCombinationValidation? GetOrderNumbersForOptionCombinationValidation(
        CancellationToken cancellationToken)
    {
        // Without a primary order number, there is nothing to validate and null is returned.
        if (PrimaryOrderNumber == null) return null;

        // The configuration status is evaluated once and the three option strings are taken from
        // its consequence list: brake relays, control unit and VPM.
        var configurationStatus = GetConfigurationStatus(cancellationToken);
        var shortOptionsBrakeRelay = CommonConfigurationConsequenceFunctions.GetStringLimit(
            configurationStatus?.ConfigurationConsequence, ConfigurationConsequenceList.BrakeRelays);
        var compactingShortOptions = CommonConfigurationConsequenceFunctions.GetStringLimit(
            configurationStatus?.ConfigurationConsequence, ConfigurationConsequenceList.ControlUnit);
        var vpmShortOptions =
            CommonConfigurationConsequenceFunctions.GetStringLimit(configurationStatus?.ConfigurationConsequence,
                ConfigurationConsequenceList.VPM);

        // The control-unit options are passed before the brake-relay options, matching the
        // constructor's parameter order rather than the order they were read.
        return new OrderNumbersForOptionCombinationValidation(PrimaryOrderNumber, compactingShortOptions,
            shortOptionsBrakeRelay, vpmShortOptions);
    }

    public (double? maximumMotorPower, double? maximumRegenerativeMotorPower) GetRequiredInfeedPower(
        double? maximumMotorPower, double? maximumRegenerativeMotorPower)
    {
        // The frequency converter adds no infeed requirement of its own, so both powers are
        // returned unchanged.
        return (maximumMotorPower, maximumRegenerativeMotorPower);
    }

    public IEnumerable<int> GetPossiblePulseFrequenciesByControlMode(string? orderNumber, int seriesId,
        double? minimumPermissiblePulseFrequency, ControlMode? controlMode)
    {
        // Returns an empty sequence when the order number is null or empty or the converter is not
        // in the database. Otherwise the order number, short options and series id are taken from
        // the database record rather than from the arguments.
        if (!string.IsNullOrEmpty(orderNumber))
        {
            var converterData = _dbAdapterForFreqConv.GetConverter(orderNumber, seriesId);
            if (converterData == null) return [];
            return _dbAdapterForFreqConv.GetPossiblePulseFrequenciesByControlMode(
                converterData.GeneralData.OrderNumber, converterData.GeneralData.ShortOptions,
                converterData.GeneralData.SeriesId,
                controlMode, minimumPermissiblePulseFrequency);
        }

        return [];
    }

    public CalculatedVoltages? GetVoltagesForConverterSeriesId(int? converterSeriesId)
    {
        return GetCalculatedVoltages(converterSeriesId);
    }

    public double GetMaxDCLinkVoltage(int? converterSeriesId)
    {
        // Returns DefaultVPMValue when no series id is given or the series has no product data.
        if (converterSeriesId == null) return DefaultVPMValue;

        var productData = GetProductDataForSeriesId(converterSeriesId.Value);

        if (productData == null) return DefaultVPMValue;

        return productData.ElectricalData.MaxDCLinkVoltage.Value;
    }

    public bool IsConverterSeriesAvailable(int converterSeriesId)
    {
        return GetProductDataForSeriesId(converterSeriesId) != null;
    }

    public IntegratedConverterData? GetIntegratedConverterData(string orderNumber)
    {
        var converterData = _dbAdapterForFreqConv.GetConverter(orderNumber);
        if (converterData == null) return null;
        return new IntegratedConverterData(converterData.ElectricalData.RatedPower,
            converterData.ElectricalData.RatedCurrent, converterData.ElectricalData.MaxCurrent);
    }

    public IReadOnlyList<ConverterSeriesInfo> GetRelevantConverterSeriesInfos()
    {
        // Loaded on first use from the current portfolio settings and reused afterwards.
        _converterSeriesInfos ??=
            _dbAdapterForFreqConv.GetRelevantConvertersSeriesInformation(PortfolioSelectionSettings);
        return _converterSeriesInfos;
    }

    public bool IsConverterSelected()
    {
        return GetFreqConvProductData() != null;
    }

    public int? GetSelectedConverterSeriesId()
    {
        return GetFreqConvProductData()?.GeneralData.SeriesId;
    }

    public int? GetConverterSeriesIdForCombination()
    {
        return GetSelectedConverterSeriesId();
    }

    public SZDouble? GetRatedPowerOfSelectedConverter()
    {
        return GetFreqConvProductData()?.ElectricalData.RatedPower;
    }

    public SZDouble? GetRatedCurrentOfSelectedConverter()
    {
        return GetFreqConvProductData()?.ElectricalData.RatedCurrent;
    }

    public SZDouble? GetDcLinkCapacitance()
    {
        // No DC-link capacitance is reported for this converter type; callers always receive null.
        return null;
    }

    public string? GetFrameSizeOfSelectedConverter()
    {
        return GetFreqConvProductData()?.GeneralData.FrameSize;
    }

    public int? GetDefaultIpProtectionLevel()
    {
        return GetFreqConvProductData()?.GeneralData.IpProtection;
    }

    public IEnumerable<ControlMode> GetSupportedControlModes()
    {
        // DefaultSupportedControlModes is returned when no base type is chosen or the product has
        // no portfolio data.
        if (!IsBaseTypeSelected()) return DefaultSupportedControlModes;
        var portfolioData = GetFreqConvProductData()?.PortfolioData;
        if (portfolioData == null) return DefaultSupportedControlModes;
        return portfolioData.SpeedControlMode;
    }

    public bool IsBaseTypeSelected()
    {
        return !string.IsNullOrEmpty(PrimaryOrderNumber);
    }

    public bool IsAvailableInDatabase()
    {
        // Reports true when nothing is selected yet. With a primary order number set, it is true
        // only if the product resolves.
        return !IsBaseTypeSelected() || GetFreqConvProductData() != null;
    }

    public bool TryGetProductData(FreqConvProductId productId, out FreqConvProductData? productData)
    {
        // Queries the adapter directly by the given id and bypasses _cachedProduct.
        productData = _dbAdapterForFreqConv.GetConverter(productId);
        return productData != null;
    }

    public SZDouble GetPulseFrequencyFactorySetting(bool isServo)
    {
        // Falls back to the common default pulse frequency when no product resolves.
        return GetFreqConvProductData()?.GeneralData.PulseFrequencyFactorySetting ??
               CommonConverterCalculations.DefaultPulseFrequencyFactorySetting;
    }

    public SZDouble GetLowestSupplyVoltage()
    {
        // Requires non-null PortfolioSelectionSettings.
        return PortfolioSelectionSettings!.ConverterVoltageData.PermanentlyDivergentSupplyVoltage;
    }

    public double GetTerminalVoltage()
    {
        // A null series id (no product selected) makes the private overload return default
        // voltages. TerminalVoltage is therefore always available.
        var selectedConverterSeriesId = GetSelectedConverterSeriesId();
        return GetCalculatedVoltages(selectedConverterSeriesId).TerminalVoltage;
    }

    public SZDouble? GetRelevantConverterCurrent()
    {
        return GetFreqConvProductData()?.ElectricalData.RatedCurrent;
    }

    private FreqConvProductData? GetProductDataForSeriesId(int converterSeriesId)
    {
        // Answers from the cache when possible, including a cached null for a series already found
        // missing.
        if (_cachedProductDataForSeriesIds.ContainsKey(converterSeriesId))
            return _cachedProductDataForSeriesIds[converterSeriesId];
        var converter =
            _dbAdapterForFreqConv.GetConverter(converterSeriesId, PortfolioSelectionSettings);
        // Stores the result even when null, so later calls for the same series skip the database.
        _cachedProductDataForSeriesIds.Add(converterSeriesId, converter);
        return _cachedProductDataForSeriesIds[converterSeriesId];
    }

    /// <summary>
    /// Computes series-based voltages. Defaults derived from the permanently divergent supply
    /// voltage (0 when settings or voltage data are missing) are calculated first. They are
    /// returned for a null or negative id, and for an unknown series. For example, id -1 gives the
    /// defaults, while id 5 with no product returns the defaults and caches null for 5.
    /// </summary>
    private CalculatedVoltages GetCalculatedVoltages(int? converterSeriesId)
    {
        var defaultMotorVoltages = MotorVoltageCalculator.GetDefaultMotorVoltagesFromPermanentlyDivergentSupplyVoltage(
            PortfolioSelectionSettings?.ConverterVoltageData?.PermanentlyDivergentSupplyVoltage ?? new SZDouble(0.0));

        if (converterSeriesId != null && converterSeriesId.Value > -1)
        {
            var freqConvProductData = GetProductDataForSeriesId(converterSeriesId.Value);
            if (freqConvProductData == null) return defaultMotorVoltages;

            // The STF line voltage is used only when the settings define it and the product's
            // DC-link controller flag is true; otherwise NaN is passed.
            var correctLineVoltageWithSTF = IsLineVoltageWithSTFEnabledAndDCLinkContorllerHasValue(freqConvProductData)
                ? PortfolioSelectionSettings?.ConverterVoltageData?.LineVoltageWithSTF
                : double.NaN;

            var permanentlyDivergentSupplyVoltage =
                PortfolioSelectionSettings?.ConverterVoltageData?.PermanentlyDivergentSupplyVoltage;

            // A missing supply voltage becomes 0 V here, the same base the defaults use.
            return MotorVoltageCalculator.GetCalculatedMotorVoltages(
                permanentlyDivergentSupplyVoltage ?? new SZDouble(0.0),
                freqConvProductData.ElectricalData.ReferenceVoltage,
                freqConvProductData.ElectricalData.OutputVoltageWithoutPulseEdgeModulation,
                freqConvProductData.ElectricalData.DCLinkVoltage, correctLineVoltageWithSTF ?? double.NaN,
                new ConverterSeriesInfo(freqConvProductData.GeneralData.SeriesId,
                    freqConvProductData.GeneralData.Series));
        }

        return defaultMotorVoltages;
    }

    /// <summary>
    /// For PM61/PM62, DCLinkController can be set to none after configuring the converter. In this case, the DCLink controller will trip if lineVoltageWithSTF is enabled.
    /// To avoid this, if DCLinkController is none, the property LineVoltageWithSTF should be ignored (like it is done for FSD) and the dc-link voltage will be calculated based on the permanentlyDivergentSupplyVoltage.
    /// </summary>
    private bool IsLineVoltageWithSTFEnabledAndDCLinkContorllerHasValue(
        FreqConvProductData? freqConvProductData)
    {
        // Covers a missing product, electrical data or controller flag while an STF voltage is
        // set, and answers false in that case.
        if ((freqConvProductData == null || freqConvProductData.ElectricalData == null ||
             freqConvProductData.ElectricalData.DCLinkControlled == null) &&
            (PortfolioSelectionSettings?.ConverterVoltageData.LineVoltageWithSTF != null))
        {
            return false;
        }

        // Reached when all product data is present or no STF voltage is set. A null STF voltage
        // gives false before the product is touched. The overall result is true only for a set STF
        // voltage together with DCLinkControlled equal to true.
        return PortfolioSelectionSettings?.ConverterVoltageData.LineVoltageWithSTF != null &&
               freqConvProductData.ElectricalData.DCLinkControlled == true;
    }

    private FreqConvProductData? GetFreqConvProductData()
    {
        // Looks up ProductId on first use; a null result is retried on later calls.
        _cachedProduct ??= _dbAdapterForFreqConv.GetConverter(ProductId);

        return _cachedProduct;
    }

    /// <summary>
    /// All typed Clone methods return the same kind of copy via CloneInternal, so every interface
    /// view clones identically.
    /// </summary>
    public IFreqConvData Clone()
    {
        return CloneInternal();
    }

    IConverterDataForDclink Shared.Common.DomainModel.ICloneable<IConverterDataForDclink>.Clone()
    {
        return CloneInternal();
    }

    IConverterDataForPowerCables Shared.Common.DomainModel.ICloneable<IConverterDataForPowerCables>.Clone()
    {
        return CloneInternal();
    }

    IConverterDataForAxis Shared.Common.DomainModel.ICloneable<IConverterDataForAxis>.Clone()
    {
        return CloneInternal();
    }

    IControlModeProviderForAxis Shared.Common.DomainModel.ICloneable<IControlModeProviderForAxis>.Clone()
    {
        return CloneInternal();
    }
    
    IConverterDataForControlUnit Shared.Common.DomainModel.ICloneable<IConverterDataForControlUnit>.Clone()
    {
        return CloneInternal();
    }

    /// <summary>
    /// Shares the database adapters, queries and configurator. The config input builder and
    /// portfolio settings are cloned, so changes to the copy's settings do not reach this instance.
    /// ProductId must be non-null here.
    /// </summary>
    private FCData CloneInternal()
    {
        return new FCData(
            _dbAdapterForFreqConv,
            PortfolioSelectionQueries,
            DbAdapterForDcLink,
            Configurator,
            ConfigInputBuilder?.Clone(),
            PrimaryOrderNumber,
            ProductId!,
            PortfolioSelectionSettings?.Clone() as FreqConvPortfolioSelectionSettings,
            SelectedConverterId,
            SelectedControlMode);
    }

    /// <summary>
    /// Equality covers base state, portfolio settings (compared with ObjectsEqual) and ProductId.
    /// The caches are ignored, so a cold clone equals its source.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not FCData other)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        if (!base.Equals(other))
            return false;
        return PortfolioSelectionSettings.ObjectsEqual(other.PortfolioSelectionSettings) &&
               EqualityComparer<FreqConvProductId?>.Default.Equals(ProductId, other.ProductId);
    }

    /// <summary>
    /// Hashes the same three parts that Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
        var hc = new HashCode();
        hc.Add(base.GetHashCode());
        hc.Add(ProductId?.GetHashCode());
        hc.Add(PortfolioSelectionSettings);
        return hc.ToHashCode();
    }

    public IEnumerable<ControlMode> GetSupportedControlModes(string orderNumber, string shortOptions, int seriesId)
    {
        // Goes straight to the database with the given identifiers and is independent of the
        // selected product.
        return _dbAdapterForFreqConv.GetSupportedControlModes(orderNumber, shortOptions, seriesId);
    }

    public double? GetThermalTimeConstant()
    {
        var productData = GetFreqConvProductData();
        // Returns null when no product resolves; otherwise the value of the thermal time constant
        // is read directly.
        if (productData == null) return null;
        return productData.EnvironmentalConstraints.ThermalTimeConstant.Value;
    }
}
