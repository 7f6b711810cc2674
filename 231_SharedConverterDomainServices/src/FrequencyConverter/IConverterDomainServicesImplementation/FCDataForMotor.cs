/*
 * Supplies motor-sizing code with data about one frequency converter: the product picked by a
 * fixed product id and, on request, products looked up per converter series under the current
 * portfolio selection settings. Product data, per-series lookups, the series list and the settings
 * themselves are fetched lazily from the database adapter or settings provider and kept in fields,
 * so repeated calls on one instance reuse the first answer. Calculated voltages, the maximum
 * DC-link voltage and series availability all go through the per-series cache, with base-class
 * defaults when a series is unknown. Clones start with empty caches, and equality ignores cached
 * data.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Siemens.Sizer.Significance;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Converter.DomainServices.Common.VoltageCalculation;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;

public class FCDataForMotor : BaseConverterData, IConverterDataProvider, ICloneable<IConverterDataProvider>
{
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
    private readonly FreqConvProductId _productId;
    private readonly IFreqConvPortfolioSelectionSettingsProvider _portfolioSelectionSettingsProvider;
    /// <summary>
    /// Holds one entry per series id already asked for, including null results, so a series the
    /// database does not return is not queried again.
    /// </summary>
    private readonly Dictionary<int, FreqConvProductData?> _cachedProductDataForSeriesIds;
    private FreqConvProductData? _cachedProduct;
    /// <summary>
    /// Filled by GetRelevantConverterSeriesInfos on its first call and then returned unchanged for
    /// the life of the instance.
    /// </summary>
    private IReadOnlyList<ConverterSeriesInfo>? _converterSeriesInfos;

    private FreqConvPortfolioSelectionSettings? _portfolioSelectionSettings;

    private FreqConvPortfolioSelectionSettings? PortfolioSelectionSettings
    {
        get
        {
            // A null result from Create is not kept as an answer: the provider is asked again on
            // the next access.
            if (_portfolioSelectionSettings == null)
            {
                _portfolioSelectionSettings = _portfolioSelectionSettingsProvider.Create();
            }
            
            return _portfolioSelectionSettings;
        }
    }

    public FCDataForMotor(IDBAdapterForFreqConv dbAdapterForFreqConv, IDBAdapterForPortfolioSelection portfolioSelectionQueries, IDBAdapterForDcLink dbAdapterForDcLink,
        IConfigurator configurator, IConfigInputBuilder configInputBuilder, string? primaryOrderNumber, FreqConvProductId productId, IFreqConvPortfolioSelectionSettingsProvider portfolioSelectionSettingsProvider,
        int? selectedOrAssumedFcId, ControlMode selectedControlMode) :
        base(dbAdapterForDcLink, portfolioSelectionQueries, configurator, configInputBuilder, primaryOrderNumber, selectedOrAssumedFcId, selectedControlMode)
    {
        _dbAdapterForFreqConv = dbAdapterForFreqConv;
        _productId = productId;
        _portfolioSelectionSettingsProvider = portfolioSelectionSettingsProvider;
        _cachedProductDataForSeriesIds = new Dictionary<int, FreqConvProductData?>();
        _converterSeriesInfos = null;
    }
    
    public bool IsConverterSelected() => GetFreqConvProductData() is not null;
    
    public CalculatedVoltages GetVoltagesForConverterSeriesId(int? converterSeriesId) => GetCalculatedVoltages(converterSeriesId);
    
    /// <summary>
    /// Infeed power is the given motor power passed through unchanged; for example (15, 7.5)
    /// returns (15, 7.5).
    /// </summary>
    public (double? infeedPowerMotoring, double? infeedPowerGenerating) GetRequiredInfeedPower(double? maximumMotorPower, double? maximumRegenerativeMotorPower) => (maximumMotorPower, maximumRegenerativeMotorPower);

    public double GetMaxDCLinkVoltage(int? converterSeriesId)
    {
        if (converterSeriesId == null)
        {
            return DefaultVPMValue;
        }

        var productDataForSeriesId = GetProductDataForSeriesId(converterSeriesId.Value);
        if (productDataForSeriesId == null)
        {
            return DefaultVPMValue;
        }

        // Assumes a product found for a series has MaxDCLinkVoltage set; a null there throws when
        // Value is read.
        return productDataForSeriesId.ElectricalData.MaxDCLinkVoltage!.Value;
    }

    public bool IsConverterSeriesAvailable(int converterSeriesId) => GetProductDataForSeriesId(converterSeriesId) is not null;
    
    public int? GetSelectedConverterSeriesId() => GetFreqConvProductData()?.GeneralData.SeriesId;

    public int? GetConverterSeriesIdForCombination() => GetSelectedConverterSeriesId();

    public SZDouble? GetRatedPowerOfSelectedConverter() => GetFreqConvProductData()?.ElectricalData.RatedPower;

    public string? GetFrameSizeOfSelectedConverter() => GetFreqConvProductData()?.GeneralData.FrameSize;

    public IntegratedConverterData? GetIntegratedConverterData(string orderNumber)
    {
        // Not cached: each call queries the adapter by order number.
        FreqConvProductData? product = _dbAdapterForFreqConv.GetConverter(orderNumber);

        return product == null ? null : new IntegratedConverterData(product.ElectricalData.RatedPower, product.ElectricalData.RatedCurrent, product.ElectricalData.MaxCurrent);
    }

    public IReadOnlyList<ConverterSeriesInfo> GetRelevantConverterSeriesInfos()
    {
        if (_converterSeriesInfos == null)
        {
            _converterSeriesInfos = _dbAdapterForFreqConv.GetRelevantConvertersSeriesInformation(PortfolioSelectionSettings);
        }

        return _converterSeriesInfos;
    }

    public IOrderNumbersForOptionCombinationValidation? GetOrderNumbersForOptionCombinationValidation(CancellationToken cancellationToken)
    {
        // Without a primary order number there is nothing to validate, so no configuration status
        // is requested.
        if (PrimaryOrderNumber == null)
        {
            return null;
        }

        var converterConfigurationStatus = GetConfigurationStatus(cancellationToken);

        // The status may be null; the consequence expression is then null and is still handed to
        // GetStringLimit for each of the three lookups.
        var brakeRelayOrderNumber = (converterConfigurationStatus?.ConfigurationConsequence).GetStringLimit(ConfigurationConsequenceList.BrakeRelays);
        var controlUnitOrderNumber = (converterConfigurationStatus?.ConfigurationConsequence).GetStringLimit(ConfigurationConsequenceList.ControlUnit);
        var vpmOrderNumber = (converterConfigurationStatus?.ConfigurationConsequence).GetStringLimit(ConfigurationConsequenceList.VPM);
        
        // Constructor order is primary, control unit, brake relay, VPM, which differs from the
        // order the values were read in.
        return new OrderNumbersForOptionCombinationValidation(PrimaryOrderNumber, controlUnitOrderNumber, brakeRelayOrderNumber, vpmOrderNumber);
    }
    
    /// <summary>
    /// The copy shares adapters, configurator, order number and ids, but gets clones of the config
    /// input builder and settings provider, and starts with every cache empty.
    /// </summary>
    public IConverterDataProvider Clone() =>
        new FCDataForMotor(_dbAdapterForFreqConv,
            PortfolioSelectionQueries,
            DbAdapterForDcLink,
            Configurator,
            ConfigInputBuilder.CloneSafe(),
            PrimaryOrderNumber,
            _productId,
            _portfolioSelectionSettingsProvider.CloneSafe(),
            SelectedConverterId,
            SelectedControlMode);

    /// <summary>
    /// The ??= keeps only a non-null product; while the adapter returns null for _productId, every
    /// call queries it again.
    /// </summary>
    private FreqConvProductData? GetFreqConvProductData() => _cachedProduct ??= _dbAdapterForFreqConv.GetConverter(_productId);

    private FreqConvProductData? GetProductDataForSeriesId(int converterSeriesId)
    {
        if (_cachedProductDataForSeriesIds.TryGetValue(converterSeriesId, out FreqConvProductData? productData))
        {
            return productData;
        }

        FreqConvProductData? productDataForSeriesId = _dbAdapterForFreqConv.GetConverter(converterSeriesId, PortfolioSelectionSettings);

        _cachedProductDataForSeriesIds.Add(converterSeriesId, productDataForSeriesId);

        return productDataForSeriesId;
    }

    private CalculatedVoltages GetCalculatedVoltages(int? converterSeriesId)
    {
        // Starts from default motor voltages based on the permanently divergent supply voltage, 0
        // when settings or voltage data are missing; this is the result for a null or negative
        // series id or for a series the database does not return.
        CalculatedVoltages voltageCalculator = MotorVoltageCalculator.GetDefaultMotorVoltagesFromPermanentlyDivergentSupplyVoltage(PortfolioSelectionSettings?.ConverterVoltageData?.PermanentlyDivergentSupplyVoltage ?? (SZDouble)0);

        // Only ids of 0 or more are looked up; for example an id of -1 keeps the defaults.
        if (converterSeriesId is not null and > -1)
        {
            FreqConvProductData? product = GetProductDataForSeriesId(converterSeriesId.Value);
            if (product == null)
            {
                return voltageCalculator;
            }

            // When the STF check fails, or the settings give no STF line voltage, NaN is passed to
            // the calculation instead.
            double? lineVoltageWithSTF = IsLineVoltageWithSTFEnabledAndDCLinkControllerHasValue(product) ? PortfolioSelectionSettings?.ConverterVoltageData?.LineVoltageWithSTF : double.NaN;
            voltageCalculator = MotorVoltageCalculator.GetCalculatedMotorVoltages(PortfolioSelectionSettings?.ConverterVoltageData?.PermanentlyDivergentSupplyVoltage ?? (SZDouble)0, product.ElectricalData.ReferenceVoltage,
                product.ElectricalData.OutputVoltageWithoutPulseEdgeModulation, product.ElectricalData.DCLinkVoltage, lineVoltageWithSTF ?? double.NaN, new ConverterSeriesInfo(product.GeneralData.SeriesId, product.GeneralData.Series));
        }

        return voltageCalculator;
    }

    /// <summary>
    /// For Frequency converters: We calculate the CalculatedVoltages only once. If STF is selected and vdcLink was NaN, calculation yielded zero for STF.
    /// We need to run the calculations over again. Therefore we only check if STF is selected
    /// </summary>
    private bool IsLineVoltageWithSTFEnabledAndDCLinkControllerHasValue(FreqConvProductData? freqConvProductData)
    {
        // True when there is no product, no electrical data or no DCLinkControlled value; then the
        // result depends only on whether the settings hold voltage data, otherwise
        // DCLinkControlled must also be false.
        bool dcLinkControllerHasValue = freqConvProductData == null || freqConvProductData.ElectricalData == null || !freqConvProductData.ElectricalData.DCLinkControlled.HasValue;

        bool isLineVoltageWithSTFEnabled = PortfolioSelectionSettings?.ConverterVoltageData is not null;
        
        return dcLinkControllerHasValue ? isLineVoltageWithSTFEnabled : isLineVoltageWithSTFEnabled && !freqConvProductData!.ElectricalData.DCLinkControlled!.Value;
    }

    public override bool Equals(object? obj)
    {
        if (obj is not FCDataForMotor other)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Cached products, settings and series lists take no part in equality.
        return base.Equals(other) && EqualityComparer<FreqConvProductId>.Default.Equals(_productId, other._productId) && _portfolioSelectionSettingsProvider.ObjectsEqual(other._portfolioSelectionSettingsProvider);

    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(base.GetHashCode());
        hashCode.Add(_productId);
        // Mirrors the parts Equals compares: base state, product id and settings provider.
        hashCode.Add(_portfolioSelectionSettingsProvider);
        return hashCode.ToHashCode();
    }
}
