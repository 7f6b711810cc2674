/*
 * Supplies motor-module converter data through IConverterDataProvider, reading product data from a
 * motor-module database adapter and keeping the results for the life of the instance. The product
 * for the primary order number is looked up on demand. Product data for other series goes into a
 * dictionary keyed by series id. Portfolio selection settings and the list of relevant series are
 * also created on first use and then reused. Voltage, DC-link and infeed power queries all build
 * on these lookups and fall back to defaults when no series id or product is found. Clone builds a
 * new instance from the same inputs, so its caches start empty and fill again on demand.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Common.PowerCalculation;
using Shared.Converter.DomainServices.Common.VoltageCalculation;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation;

public sealed class MMDataForMotor : BaseConverterData, IConverterDataProvider
{
    private readonly IDBAdapterForMotorModules _dbAdapterForMotorModules;
    private readonly CombiInfo _combiInfo;
    private readonly IMotorModulePortfolioSelectionSettingsProvider _portfolioSelectionSettingsProvider;
    /// <summary>
    /// Filled by GetProductDataForSeriesId. A null result from the adapter is stored as well, so
    /// TryGetValue then hits with null and an unknown series is not queried a second time.
    /// </summary>
    private readonly Dictionary<int, MotorModuleProductData> _cachedProductDataForSeriesIds;
    /// <summary>
    /// A null lookup result is not remembered, so GetMotorModuleProductData queries the adapter
    /// again on each call until a product is found.
    /// </summary>
    private MotorModuleProductData _cachedProduct;
    private IReadOnlyList<ConverterSeriesInfo> _converterSeriesInfos;
    private readonly ControlUnitGeneration _controlUnitGeneration;
    private MotorModulePortfolioSelectionSettings _portfolioSelectionSettings;

    /// <summary>
    /// Built by the provider on first access and reused afterwards, so the series lookups and
    /// voltage calculations of one instance all see the same settings object.
    /// </summary>
    private MotorModulePortfolioSelectionSettings PortfolioSelectionSettings => _portfolioSelectionSettings ??= _portfolioSelectionSettingsProvider.Create();

    public MMDataForMotor(IDBAdapterForDcLink dbAdapterForDcLink, IDBAdapterForMotorModules dbAdapterForMotorModules, IConfigurator configurator,
        IConfigInputBuilder configInputBuilder, string primaryOrderNumber, ControlUnitGeneration controlUnitGeneration,
        IDBAdapterForPortfolioSelection portfolioSelectionQueries, IMotorModulePortfolioSelectionSettingsProvider portfolioSelectionSettingsProvider,
          int? selectedOrAssumedConverterId, ControlMode selectedControlMode, CombiInfo combiInfo) : base(dbAdapterForDcLink, portfolioSelectionQueries, configurator, configInputBuilder,
        primaryOrderNumber, selectedOrAssumedConverterId, selectedControlMode)
    {
        _dbAdapterForMotorModules = dbAdapterForMotorModules;
        _combiInfo = combiInfo;
        _portfolioSelectionSettingsProvider = portfolioSelectionSettingsProvider;
        // The null series list means it has not been loaded yet; GetRelevantConverterSeriesInfos
        // fills it on first call.
        _cachedProductDataForSeriesIds = [];
        _converterSeriesInfos = null;
        _controlUnitGeneration = controlUnitGeneration;
    }

    public bool IsConverterSelected()
    {
        // True only when the primary order number resolves to a product in the database.
        return GetMotorModuleProductData() is not null;
    }

    public CalculatedVoltages GetVoltagesForConverterSeriesId(int? converterSeriesId)
    {
        return GetCalculatedVoltages(converterSeriesId, _controlUnitGeneration);
    }

    public (double? infeedPowerMotoring, double? infeedPowerGenerating) GetRequiredInfeedPower(double? maximumMotorPower, double? maximumRegenerativeMotorPower)
    {
        var product = GetMotorModuleProductData();

        // Efficiency is a nullable SZDouble, so the first Value unwraps the nullable and the
        // second reads its number.
        if (product is not null && product.ElectricalData.Efficiency.HasValue)
        {
            return PowerCurveCalculations.DeterminePowerDataForRampup(maximumMotorPower, maximumRegenerativeMotorPower, product.ElectricalData.Efficiency.Value.Value);
        }

        // Without a product or an efficiency the powers pass through unchanged, for example (10,
        // 5) comes back as (10, 5).
        return (maximumMotorPower, maximumRegenerativeMotorPower);
    }

    /// <summary>
    /// Searches the product data for ConverterSeriesID and returns MaxDCLinkVoltage property
    /// </summary>
    /// <param name="converterSeriesId">ConverterSeriesID which has to be searched.</param>
    /// <returns>Value of MaxDCLinkVoltage, if ConverterSeriesID not found VPM default value is returned</returns>
    public double GetMaxDCLinkVoltage(int? converterSeriesId)
    {
        if (!converterSeriesId.HasValue)
        {
            return DefaultVPMValue;
        }

        var product = GetProductDataForSeriesId(converterSeriesId.Value, _controlUnitGeneration);

        if (product is null)
        {
            return DefaultVPMValue;
        }

        return product.ElectricalData.MaxDCLinkVoltage.Value;
    }

    public bool IsConverterSeriesAvailable(int converterSeriesId)
    {
        return _dbAdapterForMotorModules.IsConverterSeriesAvailable(converterSeriesId);
    }

    public int? GetSelectedConverterSeriesId()
    {
        return GetMotorModuleProductData()?.GeneralData.SeriesId;
    }

    public int? GetConverterSeriesIdForCombination()
    {
        var converterSeriesId = GetSelectedConverterSeriesId();

        // When the combination flag is set, its series id replaces the selected converter's series
        // id, even when no converter is selected.
        if (_combiInfo is not null && _combiInfo.IsCombi)
        {
            converterSeriesId = _combiInfo.SeriesId;
        }

        return converterSeriesId;
    }

    public SZDouble? GetRatedPowerOfSelectedConverter()
    {
        return GetMotorModuleProductData()?.ElectricalData.RatedPower;
    }

    public string GetFrameSizeOfSelectedConverter()
    {
        return GetMotorModuleProductData()?.GeneralData.FrameSize;
    }

    public IntegratedConverterData GetIntegratedConverterData(string orderNumber)
    {
        // Motor modules report no integrated converter data here, so every order number gives
        // null.
        return null;
    }

    public IReadOnlyList<ConverterSeriesInfo> GetRelevantConverterSeriesInfos()
    {
        // Queried once with the lazily created settings; later calls return the stored list.
        _converterSeriesInfos ??= _dbAdapterForMotorModules.GetRelevantConvertersSeriesInformation(PortfolioSelectionSettings);
        return _converterSeriesInfos;
    }

    public IOrderNumbersForOptionCombinationValidation GetOrderNumbersForOptionCombinationValidation(CancellationToken cancellationToken)
    {
        // All three order numbers are read from the consequence of this one status. A null status
        // passes a null consequence to GetStringLimit through the ?. operator.
        var configurationStatus = GetConfigurationStatus(cancellationToken);

        var controlUnitOrderNumber = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationStatus?.ConfigurationConsequence,
            ConfigurationConsequenceList.ControlUnit);
        var brakeRelaysOrderNumber = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationStatus?.ConfigurationConsequence,
            ConfigurationConsequenceList.BrakeRelays);
        var vpmOrderNumber = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationStatus?.ConfigurationConsequence,
            ConfigurationConsequenceList.VPM);

        return new OrderNumbersForOptionCombinationValidation(PrimaryOrderNumber, controlUnitOrderNumber, brakeRelaysOrderNumber, vpmOrderNumber);
    }

    public IConverterDataProvider Clone()
    {
        // The config input builder and the settings provider are copied with CloneSafe, while the
        // database adapters and the configurator are shared with this instance. None of the caches
        // are carried over.
        return new MMDataForMotor(DbAdapterForDcLink, _dbAdapterForMotorModules, Configurator, ConfigInputBuilder.CloneSafe(), PrimaryOrderNumber,
            _controlUnitGeneration, PortfolioSelectionQueries, _portfolioSelectionSettingsProvider.CloneSafe(), SelectedConverterId, SelectedControlMode,
            _combiInfo);
    }

    private MotorModuleProductData GetMotorModuleProductData()
    {
        // A null or empty order number returns null without touching the database.
        if (_cachedProduct is null && !string.IsNullOrEmpty(PrimaryOrderNumber))
        {
            _cachedProduct = _dbAdapterForMotorModules.GetConverter(PrimaryOrderNumber, _controlUnitGeneration);
        }

        return _cachedProduct;
    }

    private MotorModuleProductData GetProductDataForSeriesId(int converterSeriesId, ControlUnitGeneration controlUnitGeneration)
    {
        if (_cachedProductDataForSeriesIds.TryGetValue(converterSeriesId, out var product))
        {
            return product;
        }

        // The cache key is only the series id. Within this class the generation passed in is
        // always _controlUnitGeneration, so one key per series is enough.
        var productData = _dbAdapterForMotorModules.GetConverter(converterSeriesId, PortfolioSelectionSettings, controlUnitGeneration);
        _cachedProductDataForSeriesIds.Add(converterSeriesId, productData);

        return productData;
    }

    private CalculatedVoltages GetCalculatedVoltages(int? converterSeriesId, ControlUnitGeneration controlUnitGeneration)
    {
        // The defaults come from the permanently divergent supply voltage, or from 0 when the
        // settings or their voltage data are missing. They are returned whenever there is no
        // series id or no product.
        var calculatedVoltages = MotorVoltageCalculator.GetDefaultMotorVoltagesFromPermanentlyDivergentSupplyVoltage(
            PortfolioSelectionSettings?.ConverterVoltageData?.PermanentlyDivergentSupplyVoltage ?? new SZDouble(0d));

        MotorModuleProductData productData;

        if (converterSeriesId.HasValue)
        {
            productData = GetProductDataForSeriesId(converterSeriesId.Value, controlUnitGeneration);
        }
        else
        {
            return calculatedVoltages;
        }

        if (productData is null)
        {
            return calculatedVoltages;
        }

        // The product is used only for its series id and series name. The terminal voltage itself
        // comes from the settings' DC-link voltage (0 when there are no settings) and the DC-link
        // voltage with STF.
        var generalData = productData.GeneralData;
        var converterSeriesInfo = new ConverterSeriesInfo(generalData.SeriesId, generalData.Series);

        return MotorVoltageCalculator.CalculateTerminalVoltageFromDcLinkVoltage(PortfolioSelectionSettings?.DcLinkVoltage ?? 0,
            PortfolioSelectionSettings?.ConverterVoltageData?.DcLinkVoltageWithSTF, converterSeriesInfo);
    }

    /// <summary>
    /// Equality covers the base state, the combination info, the control unit generation and the
    /// settings provider; the cached product data and the loaded series list play no part.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is not MMDataForMotor other)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (!base.Equals(other))
        {
            return false;
        }

        if (!_combiInfo.ObjectsEqual(other._combiInfo))
        {
            return false;
        }

        if (!Equals(_controlUnitGeneration, other._controlUnitGeneration))
        {
            return false;
        }

        if (!_portfolioSelectionSettingsProvider.ObjectsEqual(other._portfolioSelectionSettingsProvider))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // Combines the same fields that Equals compares.
        var hash = new HashCode();
        hash.Add(base.GetHashCode());
        hash.Add(_combiInfo);
        hash.Add(_controlUnitGeneration);
        hash.Add(_portfolioSelectionSettingsProvider);
        return hash.ToHashCode();
    }
}
