/*
 * Chooses and assembles the print data collector for a new motor or drive system report.
 * Initialize first stores the status calculation service and the render delegate.
 * CreateDataCollectorToUseForNewDataCollector then sorts the axis into linear motor, motor without
 * gearbox or motor with planetary gearbox. It builds the matching catalog, dimensioning,
 * configuration and report-head data objects from the injected services and wraps them around a
 * labelled base collector. The constructor only stores dependencies; all per-axis work happens
 * when a collector is requested.
 */
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.DataCollectors;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Desktop.Motor.UI.Printing.DataCollector;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using System;

namespace Desktop.Motor.UI.Printing.FeatureToggle;

public class UseMotorOrDriveSystemDataCollectorForNewDataCollector : IPrintDataCollectorSelectorForNewDataCollector
{
    private readonly IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> _getMotorDetails;
    private readonly IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> _getGearedMotorDetails;
    private readonly IArticleDescription _articleDescription;
    private readonly IGearedArticleDescription _gearedArticleDescription;
    private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
    private readonly IReadOnlyProject _projectAdapter;
    private readonly IFormatHelper _formatHelper;
    private readonly ISS_GetImageId _getImageId;
    /// <summary>
    /// Not readonly: only Initialize sets it, and it stays null until then. Its current value is
    /// passed into the base collector and into each dimensioning and report-head object as they are
    /// built.
    /// </summary>
    private Func<Func<object>, double, byte[]> _renderToByteArrayFunc;
    /// <summary>
    /// Also set only by Initialize; handed to BaseDataCollector as it stands, which is null if
    /// Initialize has not run.
    /// </summary>
    private IStatusCalculationService? _statusCalculationService;
    private readonly ISizerGlobalization _sizerGlobalization;
    private readonly ISizerLogging _sizerLogging;
    private readonly IFeatureToggleState _featureToggleState;
    private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
    private readonly ILoadDataProviderForLinearMotorsFactory _loadProviderForLinearMotorsFactory;
    private readonly ILoadDataProviderForRotaryMotorsFactory _loadProviderForRotaryMotorsFactory;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

    /// <summary>
    /// Linear-motor details service, public along with the two members below; the linear branch
    /// passes it to all four data objects.
    /// </summary>
    public IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> GetLinearMotorDetails { get; }

    public IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult>
        GetDefaultFactorsForSimpleSelectionLinear { get; }

    public ILinearMotorArticleDescription LinearMotorArticleDescription { get; }

    /// <summary>
    /// Row builder handed to the catalog data object in every branch and to no other part.
    /// </summary>
    private ICatalogDataRowBuilder Builder { get; }

    /// <summary>
    /// Stores each dependency without calling any of them; the status service and the render
    /// delegate are not parameters here and arrive later through Initialize.
    /// </summary>
    public UseMotorOrDriveSystemDataCollectorForNewDataCollector(IServiceBase<GetMotorDetailsInput,
            GetMotorDetailsResult>
            getMotorDetails,
        IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails,
        IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> getLinearMotorDetails,
        IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput,
                GetDefaultFactorsForSimpleSelectionLinearResult>
            getDefaultFactorsForSimpleSelectionLinear, IArticleDescription articleDescription,
        IGearedArticleDescription gearedArticleDescription,
        ILinearMotorArticleDescription linearMotorArticleDescription, ICatalogDataRowBuilder builder,
        IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration, IReadOnlyProject project,
        IFormatHelper formatHelper, ISS_GetImageId getImageId, ISizerGlobalization sizerGlobalization,
        ISizerLogging sizerLogging, IFeatureToggleState featureToggleState,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForLinearMotorsFactory loadDataProviderForLinearMotorsFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderForRotaryMotorsFactory,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
    {
        _getMotorDetails = getMotorDetails;
        _gearedArticleDescription = gearedArticleDescription;
        _getGearedMotorDetails = getGearedMotorDetails;
        _articleDescription = articleDescription;
        GetLinearMotorDetails = getLinearMotorDetails;
        GetDefaultFactorsForSimpleSelectionLinear = getDefaultFactorsForSimpleSelectionLinear;
        LinearMotorArticleDescription = linearMotorArticleDescription;
        _getConfiguration = getConfiguration;
        _projectAdapter = project;
        _formatHelper = formatHelper;
        _getImageId = getImageId;
        _sizerGlobalization = sizerGlobalization;
        _sizerLogging = sizerLogging;
        _featureToggleState = featureToggleState;
        _configResultsProviderFactory = configResultsProviderFactory;
        _loadProviderForLinearMotorsFactory = loadDataProviderForLinearMotorsFactory;
        _loadProviderForRotaryMotorsFactory = loadDataProviderForRotaryMotorsFactory;
        _configInputBuilderFactory = configInputBuilderFactory;
        _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        Builder = builder;
    }

    /// <summary>
    /// Returns null when either the axis or the device is null; otherwise builds a new set of data
    /// objects and a new collector on every call.
    /// </summary>
    public IBaseDataCollector? CreateDataCollectorToUseForNewDataCollector(IReadOnlyAxis? axisAdapter, IReadOnlyDevice? device,
        bool withEmergencyStopCheck)
    {
        if (axisAdapter is null || device is null) return null;
        ICatalogData catalogData;
        IDimensioningData dimensioningData;
        IConfigurationData configurationData;
        IReportHeadData reportHeadData;
        // Branch order matters: the linear-motor test runs first, so a linear axis never reaches
        // the gearbox check. Other axes take the non-geared servo path when the portfolio's
        // gearbox setting is disabled, and the planetary gearbox path otherwise. Each branch
        // assigns all four locals through tuple deconstruction, which is why they need no initial
        // values.
        if (axisAdapter.IsAxis4LinearMotor())
        {
            (catalogData, dimensioningData, configurationData, reportHeadData) =
                LinearMotorDetails(axisAdapter, device);
        }
        else if (!axisAdapter.GetPortfolioSettings().GetGearBoxForPortfolio().IsEnabled)
        {
            (catalogData, dimensioningData, configurationData, reportHeadData) =
                NonGearedServoMotorDetails(axisAdapter, device);
        }
        else
        {
            (catalogData, dimensioningData, configurationData, reportHeadData) =
                MotorWithPlanetaryGearboxDetails(axisAdapter, device);
        }

        // The decorator adds general labels for the axis motor around a fresh BaseDataCollector
        // built from the fields Initialize set. The four parts from the chosen branch follow, and
        // the mains-motor-at-converter part is always an empty implementation here.
        return new MotorOrDriveSystemDataCollector(
            new MotorOrDriveSystemGeneralLabelsDecorator(_formatHelper,
                new BaseDataCollector(_statusCalculationService, _formatHelper, _renderToByteArrayFunc, _sizerLogging),
                axisAdapter.GetMotor()), reportHeadData, catalogData, configurationData, dimensioningData,
            new EmptyMainsMotorAtConverterCatalogData());
    }

    /// <summary>
    /// Linear path: all four parts share the linear details service, the linear load-provider
    /// factory and the default-factors service, so they work from the same inputs for the axis.
    /// </summary>
    private (ICatalogData catalogData, IDimensioningData dimensioningData, IConfigurationData configurationData,
        IReportHeadData reportHeadData) LinearMotorDetails(IReadOnlyAxis axisAdapter, IReadOnlyDevice device)
    {
        ICatalogData catalogData = new DataCollector.LinearMotor.LinearMotorCatalogData(GetLinearMotorDetails,
            _loadProviderForLinearMotorsFactory, GetDefaultFactorsForSimpleSelectionLinear, Builder,
            _configResultsProviderFactory, _formatHelper, _sizerLogging, axisAdapter, _configInputBuilderFactory,
            _auxiliaryInterfacesFactory);
        // Receives the render delegate's value at this moment; if Initialize has not run, that
        // value is null.
        IDimensioningData dimensioningData = new DataCollector.LinearMotor.LinearMotorDimensioningData(GetLinearMotorDetails,
            _loadProviderForLinearMotorsFactory, GetDefaultFactorsForSimpleSelectionLinear,
            _configResultsProviderFactory, _formatHelper, _sizerLogging, axisAdapter, _renderToByteArrayFunc, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        // In each branch only the configuration part receives the configuration service and the
        // project adapter.
        IConfigurationData configurationData = new DataCollector.LinearMotor.LinearMotorConfigurationData(
            GetLinearMotorDetails, _loadProviderForLinearMotorsFactory, GetDefaultFactorsForSimpleSelectionLinear,
            _getConfiguration, _projectAdapter, _configResultsProviderFactory, _formatHelper, _sizerLogging,
            axisAdapter, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        // The report head is the only part given the device, the image id service, globalization
        // and an article description.
        IReportHeadData reportHeadData = new DataCollector.LinearMotor.LinearMotorReportHeadData(GetLinearMotorDetails,
            _loadProviderForLinearMotorsFactory, GetDefaultFactorsForSimpleSelectionLinear,
            LinearMotorArticleDescription, _configResultsProviderFactory,
            _formatHelper, _sizerLogging, axisAdapter, _getImageId, _sizerGlobalization, _renderToByteArrayFunc, device, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        return (catalogData, dimensioningData, configurationData, reportHeadData);
    }

    /// <summary>
    /// Rotary path without gearbox: the four parts share _getMotorDetails and the rotary
    /// load-provider factory. The device is declared nullable here, but the caller has already
    /// returned for a null device.
    /// </summary>
    private (ICatalogData catalogData, IDimensioningData dimensioningData, IConfigurationData configurationData,
        IReportHeadData reportHeadData) NonGearedServoMotorDetails(IReadOnlyAxis axisAdapter, IReadOnlyDevice? device)
    {
        ICatalogData catalogData = new DataCollector.NonGearedData.ServoMotor.NonGearedMotorCatalogData(_getMotorDetails, Builder,
            _configResultsProviderFactory, _loadProviderForRotaryMotorsFactory, _formatHelper, _sizerLogging,
            axisAdapter, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        // Across all three branches, only this dimensioning part receives the feature toggle
        // state.
        IDimensioningData dimensioningData = new DataCollector.NonGearedData.ServoMotor.NonGearedMotorDimensioningData(_getMotorDetails,
            _configResultsProviderFactory,
            _loadProviderForRotaryMotorsFactory, _formatHelper, _sizerLogging, _featureToggleState, axisAdapter,
            _renderToByteArrayFunc, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        IConfigurationData configurationData = new DataCollector.NonGearedData.ServoMotor.NonGearedMotorConfigurationData(_getMotorDetails, _getConfiguration,
            _projectAdapter, _configResultsProviderFactory, _loadProviderForRotaryMotorsFactory, _formatHelper,
            _sizerLogging, axisAdapter, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        // Uses the plain article description; the planetary gearbox path passes the geared one in
        // its place.
        IReportHeadData reportHeadData = new DataCollector.NonGearedData.ServoMotor.NonGearedMotorReportHeadData(_getMotorDetails,
            _articleDescription,
            _configResultsProviderFactory, _loadProviderForRotaryMotorsFactory, _formatHelper,
            _sizerLogging, axisAdapter, _getImageId, _sizerGlobalization, _renderToByteArrayFunc, device, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        return (catalogData, dimensioningData, configurationData, reportHeadData);
    }

    /// <summary>
    /// Planetary gearbox path: laid out like the non-geared path, but every part draws on the
    /// geared motor details service.
    /// </summary>
    private (ICatalogData catalogData, IDimensioningData dimensioningData, IConfigurationData configurationData,
        IReportHeadData reportHeadData) MotorWithPlanetaryGearboxDetails(IReadOnlyAxis axisAdapter, IReadOnlyDevice device)
    {
        ICatalogData catalogData = new DataCollector.GearedData.SynchronMotor.PlanetaryGear.GearedMotorCatalogData(
            _getGearedMotorDetails, Builder, _configResultsProviderFactory,
            _loadProviderForRotaryMotorsFactory, _formatHelper, _sizerLogging, axisAdapter, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        IDimensioningData dimensioningData = new DataCollector.GearedData.SynchronMotor.PlanetaryGear.GearedMotorDimensioningData(
            _getGearedMotorDetails, _configResultsProviderFactory, 
            _loadProviderForRotaryMotorsFactory, _formatHelper, _sizerLogging, axisAdapter, _renderToByteArrayFunc, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        IConfigurationData configurationData = new DataCollector.GearedData.SynchronMotor.PlanetaryGear.GearedMotorConfigurationData(
            _getGearedMotorDetails, _getConfiguration, _projectAdapter, _configResultsProviderFactory,
            _loadProviderForRotaryMotorsFactory, _formatHelper, _sizerLogging, axisAdapter, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        // The geared article description stands where the non-geared path passes the plain one.
        IReportHeadData reportHeadData = new DataCollector.GearedData.SynchronMotor.PlanetaryGear.GearedMotorReportHeadData(_getGearedMotorDetails,
            _gearedArticleDescription,
            _configResultsProviderFactory, _loadProviderForRotaryMotorsFactory, _formatHelper,
            _sizerLogging, axisAdapter, _getImageId, _sizerGlobalization, _renderToByteArrayFunc, device, _configInputBuilderFactory, _auxiliaryInterfacesFactory);
        return (catalogData, dimensioningData, configurationData, reportHeadData);
    }

    /// <summary>
    /// Must run before CreateDataCollectorToUseForNewDataCollector, since it supplies the two
    /// values each created collector captures. A second call replaces them for collectors built
    /// afterwards only.
    /// </summary>
    public void Initialize(IStatusCalculationService statusCalculationService,
        Func<Func<object>, double, byte[]> renderToByteArrayFunc)
    {
        _statusCalculationService = statusCalculationService;
        _renderToByteArrayFunc = renderToByteArrayFunc;
    }
}
