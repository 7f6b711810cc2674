/*
 * Gathers printable overview data for an axis whose motor belongs to a drive system: motor catalog
 * rows, header, image, characteristic curve, operation points, operational data, inertia,
 * converter header and gear row. The constructor stores the injected services and factories and,
 * as its last step, requests the drive system details once through a synchronous service call. The
 * motor, inertia and properties methods then read that cached result instead of calling the
 * service again. When the axis has no motor or the service gives no result, most public methods
 * return null or null values, so callers must handle missing sections.
 */
using System.Windows.Threading;
using Desktop.Common.Infrastructure.Commons;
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
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Motor.UI.PrintingNewGen;

public class DriveSystemDataSource : MotorDataSourceBase, IMotorDataSource
{
    /// <summary>
    /// Gets the drive system axis data including motor and load if available.
    /// </summary>
    public IReadOnlyAxis Axis { get; }

    /// <summary>
    /// Gets the service for retrieving image identifiers of products.
    /// </summary>
    public ISS_GetImageId GetImageId { get; }

    /// <summary>
    /// Gets the helper for formatting representations of numeric values.
    /// </summary>
    public IFormatHelper FormatHelper { get; }

    /// <summary>
    /// Gets the creator for motor curve images.
    /// </summary>
    public IMotorCurveCreator CurveCreator { get; }

    /// <summary>
    /// Only used when building the operational data table in GetPropertiesDataForOverview.
    /// </summary>
    public IUnitConverter UnitConverter { get; }


    /// <summary>
    /// Gets the service for retrieving data about the drive system.
    /// </summary>
    public IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> GetDriveSystemDetails { get; }

    /// <summary>
    /// Gets the database adapter for motors.
    /// </summary>
    public IDBAdapterForMotors DbAdapterForMotors { get; }

    /// <summary>
    /// Gets the motor data for motor printing.
    /// </summary>
    public IMotorDataForMotorPrint MotorDataForMotorPrint { get; }

    /// <summary>
    /// These four factories are only handed to the input factory in
    /// CreateGetDriveSystemDetailsServiceInputData.
    /// </summary>
    public IDriveSystemBrakingResistorFactory BrakingResistorFactory { get; }
    public IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }
    public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
    public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

    /// <summary>
    /// Set once in the constructor and never refreshed; null when the axis has no motor or no
    /// service input could be built, so later changes to the axis are not reflected.
    /// </summary>
    private GetDriveSystemDetailsResult DriveSystemDetailsResult { get;  }

    /// <summary>
    /// Initializes a new instance of the <see cref="DriveSystemDataSource"/> class.
    /// </summary>
    public DriveSystemDataSource(
        IReadOnlyAxis axis,
        ISS_GetImageId getImageId,
        IFormatHelper formatHelper,
        IMotorCurveCreator curveCreator,
        IUnitConverter unitConverter,
        IDownloadableDatasheet downloadableDatasheet,
        IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getDriveSystemDetails,
        IDBAdapterForMotors dbAdapterForMotors,
        IMotorDataForMotorPrint motorDataForMotorPrint,
        IDriveSystemBrakingResistorFactory brakingResistorFactory,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory):base(downloadableDatasheet)
    {
        Axis = axis;
        GetImageId = getImageId;
        FormatHelper = formatHelper;
        CurveCreator = curveCreator;
        UnitConverter = unitConverter;
        GetDriveSystemDetails = getDriveSystemDetails;
        DbAdapterForMotors = dbAdapterForMotors;
        MotorDataForMotorPrint = motorDataForMotorPrint;
        BrakingResistorFactory = brakingResistorFactory;
        ConfigResultsProviderFactory = configResultsProviderFactory;
        LoadDataProviderFactory = loadDataProviderFactory;
        AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;

        // Must stay after all assignments above, because the request reads Axis,
        // GetDriveSystemDetails and the factories; called earlier, those would still be null.
        DriveSystemDetailsResult = GetDriveSystemDetailsResult();
    }

    public (string name, string euArticle, string ulArticle, string cccArticle, string euTechnicalData, int order) GetMotorDataForCommonOverview()
    {
        // A missing service result or voltage information passes a null voltage instead of
        // failing.
        return GetMotorDataForCommonOverview(Axis,
            DriveSystemDetailsResult?.DriveSystemVoltageInformation?.DriveSystemVoltage, null,
            FormatHelper, DbAdapterForMotors);
    }

    public MotorOverviewData GetMotorDataForOverview()
    {
        var motor = Axis.GetMotor();
        // A motor and a service result are both required; without either the whole motor section
        // is omitted.
        if (motor == null)
            return null;
        if (DriveSystemDetailsResult == null)
            return null;

        var motorOverviewData = GetMotorData(Axis,
            DriveSystemDetailsResult?.DriveSystemVoltageInformation?.DriveSystemVoltage,null,
            FormatHelper, DbAdapterForMotors);
        // The header is built from the motor's primary configuration order number, formatted with
        // hyphens.
        var headerText = FormatMotorHeaderText(motor.GetOrderNumbersForConfiguration().PrimaryOrderNumber.AddHyphens(), Axis, FormatHelper);
        // The tuple is mapped by position: Item1 is the curve image bytes, Item2 the operation
        // points table, Item3 the operational data.
        var tableData = GetPropertiesDataForOverview();
        return new MotorOverviewData
        {
            HeaderText = headerText,
            CatalogData = new PrintableTable<MotorOverviewDataRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Overview_MotorDriveData"),
                Rows = motorOverviewData,
            },
            ProductImage = GetProductImageForMotor(Axis, FormatHelper, GetImageId),
            MotorPropertiesHeaderText = FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_MotorProperties"),
            MotorOutputHeaderText =
                FormatHelper.GetTranslatedText("ID_Print_MotionProfileMotorOutput_CurveHeader"),
            CharacteristicCurve = tableData.Item1,
            OperationPointsData = tableData.Item2,
            OperationalData = tableData.Item3,
            DatasheetLink = GetDatasheetLink(Axis, FormatHelper),
        };
    }

    /// <summary>
    /// All three inertia values are null when there is no motor or no service result.
    /// GearedMotorOrDriveSystemData is checked for null here, as in
    /// GetPropertiesDataForOverview.
    /// </summary>
    public (double? motorModuleInertia, double? totalInertiaWithMotor, double? totalInertiaWithoutMotor) GetMotorInertiaForOverview()
    {
        // Both guards give the same all-null triple, so callers cannot tell a missing motor from a
        // missing service result.
        if (Axis.GetMotor() == null)
            return (null, null, null);
        if (DriveSystemDetailsResult ==null)
            return (null, null, null);
        // Missing geared motor data passes null on to GetMotorInertia rather than returning early.
        var motorDimensioningData = DriveSystemDetailsResult.GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData;
        return GetMotorInertia(motorDimensioningData);
    }

    public ConverterOverviewData GetDriveSystemConverterDataForOverview()
    {
        // A motor without a selected base type data id gets no converter section at all.
        if (Axis.GetMotor()?.GetSelectedBaseTypeDataId() == null)
            return null;

        var converterArticleData = CreateDriveSystemConverterArticleData();
        // An empty string from the helper means no motor or no inverter order number, which also
        // ends in null.
        if (!string.IsNullOrEmpty(converterArticleData))
        {
            // The header joins the hyphenated inverter order number and the translated converter
            // text with a comma and a space.
            return new ConverterOverviewData
            {
                HeaderText = converterArticleData + ", " + FormatHelper.GetTranslatedText("ID_SinamicsG115D"),
                DatasheetLink = GetDatasheetLink(Axis, FormatHelper)
            };
        }

        return null;
    }

    public TransmissionRow GetGearDataForOverview()
    {
        var motor = Axis.GetMotor();
        if (motor == null)
            return null;
        // Gear data comes from the motor and the print data helper, not from the cached service
        // result.
        return GetGearDataForOverview(motor, FormatHelper, MotorDataForMotorPrint);
    }

    public bool HasMotor => HasMotor(Axis);

    public bool IsGearedMotor => IsGearedMotor(Axis);

    /// <summary>
    /// Public and uncached: each call builds fresh input and runs the service again, unlike the
    /// DriveSystemDetailsResult property.
    /// </summary>
    public GetDriveSystemDetailsResult GetDriveSystemDetailsResult()
    {
        if (Axis.GetMotor() == null)
            return null;

        // The input is built before the call so a failed input build skips the service entirely.
        var inputData = CreateGetDriveSystemDetailsServiceInputData();
        if (inputData == null)
            return null;

        // RequestSync blocks the calling thread until the service returns its result.
        var detailsResult = GetDriveSystemDetails.RequestSync(inputData);
        return detailsResult;
    }

    public (byte[], PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader>, TableData) GetPropertiesDataForOverview()
    {
        // The curve is rendered even when DriveSystemDetailsResult is null; the null is handed to
        // the curve creator as is.
        var characteristicCurve = CreateGearedCharacteristicCurve(DriveSystemDetailsResult);

        // DriveSystemDetailsResult and GearedMotorOrDriveSystemData are both null-conditional here,
        // so a missing result or missing motor data gives null dimensioning data.
        var operationPointsData = GetOperationPointsData(DriveSystemDetailsResult?.GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData, FormatHelper);
        // The drive system voltage is passed for two separate parameters, and both become null
        // when the voltage information is missing.
        var operationalData = GetOperationalData(
            DriveSystemDetailsResult?.GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData,
            DriveSystemDetailsResult?.DriveSystemVoltageInformation?.DriveSystemVoltage,
            DriveSystemDetailsResult?.DriveSystemVoltageInformation?.DriveSystemVoltage, null,
            FormatHelper, MotorDataForMotorPrint, UnitConverter);

        return
            (characteristicCurve,
                operationPointsData,
                operationalData);
    }

    private byte[] CreateGearedCharacteristicCurve(GetDriveSystemDetailsResult motorDetailsResult)
    {
        // Dispatcher.CurrentDispatcher returns the calling thread's dispatcher, creating one if
        // the thread has none, so Invoke here runs the rendering on the current thread.
        var dispatcher = Dispatcher.CurrentDispatcher;
        return dispatcher.Invoke(() => 
            {
                // The chart is rendered to image bytes at 96 DPI through the format helper.
                return FormatHelper.RenderToByteArray(() => CurveCreator.CreateDriveSystemGearedMotorChart(motorDetailsResult), 96d);
            }
        );
    }

    private string CreateDriveSystemConverterArticleData()
    {
        var motor = Axis.GetMotor();
        if (motor == null)
        {
            return string.Empty;
        }

        // A missing inverter result or a missing primary order number both give an empty string.
        var converter = motor.GetDriveSystemInverterOrderNumbers(string.Empty);
        if (converter?.PrimaryOrderNumber == null)
        {
            return string.Empty;
        }

        return converter.PrimaryOrderNumber.AddHyphens();
    }

    /// <summary>
    /// Creates the input data for the service which delivers the calculated drive system data.
    /// </summary>
    /// <returns>An initialized instance of <see cref="GetDriveSystemDetailsInput"/> or null.</returns>
    public GetDriveSystemDetailsInput CreateGetDriveSystemDetailsServiceInputData()
    {
        // Returns null without a motor, which GetDriveSystemDetailsResult treats as a reason to
        // skip the service.
        var motor = Axis.GetMotor();
        if (motor == null)
            return null;

        // The axis-data and converter-data factories come from AuxiliaryInterfacesFactory rather
        // than being injected on their own.
        var getDriveSystemDetailsInputFactory = new GetDriveSystemDetailsInputFactory(
            Axis,
            motor,
            true,
            true,
            BrakingResistorFactory,
            AuxiliaryInterfacesFactory.ConverterDataProviderForDriveSystemFactory,
            ConfigResultsProviderFactory,
            LoadDataProviderFactory,
            AuxiliaryInterfacesFactory.AxisDataForMotorFactory,
            null);
        // The input factory assembles the service input from the axis, the motor and the providers
        // produced by the factories passed above.
        return getDriveSystemDetailsInputFactory.GetInputData();
    }
}
