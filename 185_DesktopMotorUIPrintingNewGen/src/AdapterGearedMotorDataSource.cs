/*
 * Gathers the data printed in the overview section for an adapter geared motor on one axis. The
 * constructor builds a details-service input from the axis, its portfolio settings and several
 * factories, and calls the service synchronously. The result is cached, and every overview method
 * reads that cached result. Methods that need the motor or the result return null, or an all-null
 * tuple, when either is missing. Row formatting goes to the inherited base helpers. The
 * characteristic curve is rendered to a 96 DPI image on the current thread's dispatcher.
 */
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using System.Windows.Threading;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Motor.UI.PrintingNewGen;

public class AdapterGearedMotorDataSource : MotorDataSourceBase, IMotorDataSource
{
    public IReadOnlyAxis Axis { get; }
    public ISS_GetImageId GetImageId { get; }
    public IFormatHelper FormatHelper { get; }
    public IMotorCurveCreator CurveCreator { get; }
    public IUnitConverter UnitConverter { get; }

    public IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> GetAdapterGearedMotorDetails { get; }
    public IDBAdapterForMotors DbAdapterForMotors { get; }
    public IMotorDataForMotorPrint MotorDataForMotorPrint { get; }
    public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }
    public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderForRotaryMotorsFactory { get; }
    public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }
    /// <summary>
    /// Computed once in the constructor and never refreshed. It is null when the axis had no motor
    /// then or no service input could be built, and every overview method checks or null-propagates
    /// it.
    /// </summary>
    private GetAdapterGearedMotorDetailsResult AdapterGearedMotorDetailsResult { get; }

    public AdapterGearedMotorDataSource(
        IReadOnlyAxis axis, ISS_GetImageId getImageId,
        IFormatHelper formatHelper, IMotorCurveCreator curveCreator, IUnitConverter unitConverter,
        IDownloadableDatasheet downloadableDatasheet,
        IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getAdapterGearedMotorDetails,
        IDBAdapterForMotors dbAdapterForMotors, IMotorDataForMotorPrint motorDataForMotorPrint,
        IConfigurationResultsProviderFactory configurationResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderForRotaryMotorsFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        : base(downloadableDatasheet)
    {
        Axis = axis;
        GetImageId = getImageId;
        FormatHelper = formatHelper;
        CurveCreator = curveCreator;
        UnitConverter = unitConverter;
        GetAdapterGearedMotorDetails = getAdapterGearedMotorDetails;
        DbAdapterForMotors = dbAdapterForMotors;
        MotorDataForMotorPrint = motorDataForMotorPrint;
        ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
        LoadDataProviderForRotaryMotorsFactory = loadDataProviderForRotaryMotorsFactory;
        AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;

        // Must stay after all assignments above, because building the service input reads Axis and
        // the two provider factories, and the request goes through GetAdapterGearedMotorDetails.
        AdapterGearedMotorDetailsResult = GetAdapterGearedMotorDetailsResult();
    }

    /// <summary>
    /// Voltage data is reached with ?. throughout, so a missing result or missing voltage data
    /// passes null terminal voltage and series id to the base helper instead of throwing.
    /// </summary>
    public (string name, string euArticle, string ulArticle, string cccArticle, string euTechnicalData, int order) GetMotorDataForCommonOverview()
        => GetMotorDataForCommonOverview(Axis, AdapterGearedMotorDetailsResult?.MotorVoltageData?.MotorTerminalVoltage, AdapterGearedMotorDetailsResult?.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId, FormatHelper, DbAdapterForMotors);

    public MotorOverviewData? GetMotorDataForOverview()
    {
        // The motor is read from the axis on each call, while the details result was fixed at
        // construction.
        var motor = Axis.GetMotor();
        if (motor is null)
            return null;

        if (AdapterGearedMotorDetailsResult is null)
            return null;

        var catalogData = GetMotorData(Axis, AdapterGearedMotorDetailsResult?.MotorVoltageData?.MotorTerminalVoltage, AdapterGearedMotorDetailsResult?.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId, FormatHelper, DbAdapterForMotors);
        // The header is built from the configuration's primary order number with hyphens inserted.
        var motorHeaderText = FormatMotorHeaderText(motor.GetOrderNumbersForConfiguration().PrimaryOrderNumber.AddHyphens(), Axis, FormatHelper);

        // Curve image, operation-point table and operational-data table all come from the cached
        // result.
        var (characteristicCurve, operationPointsData, operationalData) = GetPropertiesDataForOverview();

        var motorOverviewData = new MotorOverviewData()
        {
            HeaderText = motorHeaderText,
            CatalogData = new()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Overview_MotorDriveData"),
                Rows = catalogData
            },
            ProductImage = GetProductImageForMotor(Axis, FormatHelper, GetImageId),
            MotorPropertiesHeaderText = FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_MotorProperties"),
            MotorOutputHeaderText = FormatHelper.GetTranslatedText("ID_Print_MotionProfileMotorOutput_CurveHeader"),
            CharacteristicCurve = characteristicCurve,
            OperationPointsData = operationPointsData,
            OperationalData = operationalData,
            DatasheetLink = GetDatasheetLink(Axis, FormatHelper),
        };

        return motorOverviewData;
    }

    public (double? motorModuleInertia, double? totalInertiaWithMotor, double? totalInertiaWithoutMotor) GetMotorInertiaForOverview()
    {
        // new() on this tuple type yields all three inertia values as null, which is what callers
        // get when there is no motor or no result.
        if (Axis.GetMotor() is null)
            return new();

        if (AdapterGearedMotorDetailsResult is null)
            return new();

        return GetMotorInertia(AdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData);
    }

    /// <summary>
    /// This data source contributes no converter section, so the result is null on every call.
    /// </summary>
    public ConverterOverviewData? GetDriveSystemConverterDataForOverview()
    {
        return null;
    }

    public TransmissionRow? GetGearDataForOverview()
    {
        var motor = Axis.GetMotor();
        if (motor is null)
            return null;

        // Only a motor is needed here; gear rows do not depend on the cached details result.
        return GetGearDataForOverview(motor, FormatHelper, MotorDataForMotorPrint);
    }

    /// <summary>
    /// Both flags delegate to same-named base helpers and are re-evaluated against the axis on
    /// every access.
    /// </summary>
    public bool HasMotor => HasMotor(Axis);
    public bool IsGearedMotor => IsGearedMotor(Axis);

    #region Individual private methods for each item

    public GetAdapterGearedMotorDetailsResult? GetAdapterGearedMotorDetailsResult()
    {
        // Called from the constructor; the same motor check is repeated inside the input builder.
        if (Axis.GetMotor() is null)
            return null;

        var getAdapterGearedMotorDetailsInput = CreateGetAdapterGearedMotorDetailsInputData();
        if (getAdapterGearedMotorDetailsInput is null)
            return null;

        // RequestSync blocks until the service returns, so constructing this data source waits for
        // the full details calculation.
        return GetAdapterGearedMotorDetails.RequestSync(getAdapterGearedMotorDetailsInput);
    }

    public (byte[]? characteristicCurve,
        PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader>? operationPointsData,
        TableData? operationalData) GetPropertiesDataForOverview()
    {
        // The chart is built from the whole cached result, not just the dimensioning data used by
        // the two tables.
        var characteristicCurve = CreateGearedCharacteristicCurve(AdapterGearedMotorDetailsResult);
        // GearedMotorData may be null even when a result exists, so it is accessed with ?. as well.
        var operationPointsData = GetOperationPointsData(AdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData, FormatHelper);
        // Terminal voltage, DC link voltage and series id are passed separately so the base helper
        // can format voltage rows even when GearedMotorData is null.
        var operationalData = GetOperationalData(
            AdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData,
            AdapterGearedMotorDetailsResult?.MotorVoltageData?.MotorTerminalVoltage,
            AdapterGearedMotorDetailsResult?.MotorVoltageData?.DcLinkVoltage,
            AdapterGearedMotorDetailsResult?.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId,
            FormatHelper, MotorDataForMotorPrint, UnitConverter);

        return (characteristicCurve, operationPointsData, operationalData);
    }

    #endregion Individual private methods for each item

    #region Private helper methods

    /// <summary>
    /// Dispatcher.CurrentDispatcher belongs to the calling thread, so Invoke runs the rendering
    /// synchronously on that thread. The chart is created inside the render callback, and
    /// RenderToByteArray turns it into image bytes at 96 DPI.
    /// </summary>
    private byte[] CreateGearedCharacteristicCurve(GetAdapterGearedMotorDetailsResult motorDetailsResult)
        => Dispatcher.CurrentDispatcher.Invoke(() =>
        {
            return FormatHelper.RenderToByteArray(() =>
            {
                return CurveCreator.CreateAdapterGearedMotorChart(motorDetailsResult);
            }, 96d);
        }
        );

    private GetAdapterGearedMotorDetailsInput? CreateGetAdapterGearedMotorDetailsInputData()
    {
        var adapterMotor = Axis.GetMotor();
        if (adapterMotor is null)
            return null;

        // One reader over the axis and its motor supplies the dimensioning specifications,
        // portfolio settings and load-distribution data below.
        var serviceInputReader = new ServiceInputReaderFromAdapter(Axis, adapterMotor);
        var productDataId = adapterMotor.GetSelectedBaseTypeDataId();

        // The standard supply system and the divergent supply voltage both come from the axis
        // portfolio settings and are combined into the voltage-determination data.
        var standardSupplySystemType = Axis.GetPortfolioSettings().GetStandardSupplySystem();
        var gearedDimensioningSpecification = serviceInputReader.ReadGearedDimensioningSpecifications();
        // Both providers are created per axis from Axis.Id, so the service reads configuration
        // results and load data for this axis only.
        var configurationResultsProvider = ConfigurationResultsProviderFactory.CreateForAdapterGearedMotor(Axis.Id);
        var loadDataProvider = LoadDataProviderForRotaryMotorsFactory.Create(Axis.Id);
        var motorPortfolioSettings = serviceInputReader.ReadMotorPortfolioSettings();
        // The ! only silences the compiler's null warning. If the settings hold no divergent
        // supply voltage, .Value throws and construction fails, so a value must be present.
        double permanentlyDivergentSupplyVoltage = Axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage()!.Value;
        var dataToDetermineMotorVoltages = new DataToDetermineMotorVoltages(standardSupplySystemType, permanentlyDivergentSupplyVoltage);

        (var loadDistributionMotor, var branchedOffMotor) = serviceInputReader.LoadDistributionMotorOrderNumbers();
        var loadDistributionType = serviceInputReader.GetLoadDistributionType();

        // Argument order follows the input's constructor: product data id, load data, combined
        // portfolio and dimensioning settings, auxiliary interfaces, configuration results, a
        // fixed true flag, the load-distribution pair and its type.
        var input = new GetAdapterGearedMotorDetailsInput(
            productDataId,
            new LoadRelatedData(loadDataProvider),
            new PortfolioAndDimSpecSettings(motorPortfolioSettings, gearedDimensioningSpecification.MotorDimSpecs, gearedDimensioningSpecification.GearedSpecificDimSpecs, dataToDetermineMotorVoltages),
            AuxiliaryInterfacesFactory.Create(Axis),
            configurationResultsProvider,
            true,
            (loadDistributionMotor, branchedOffMotor),
            loadDistributionType
        );
        // A non-null input is returned only when the axis has a motor. Failures inside the reader
        // or factories propagate as exceptions rather than returning null.
        return input;
    }
    #endregion Private helper methods
}
