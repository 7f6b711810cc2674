/*
 * Abstract base for drive-system print data collectors. It holds the services, factories, format
 * helper, logger and axis that its subclasses use. Initialize builds a drive-system details
 * request from the axis and its motor, sends it synchronously and stores the answer in
 * GetDriveSystemDetailsResult. Deinitialize clears that answer. Subclasses should call Initialize
 * before relying on GetDriveSystemDetailsResult or HasDataId.
 */
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Printing.DataCollector.DriveSystemData;

/// <summary>
///     Inherit from this class if you need <see cref="IDataInitialize" />
/// </summary>
public abstract class DriveSystemDataInitializer : IDataInitialize
{
    protected const double DefaultResolution = 96.0;

    /// <summary>
    ///     The format helper.
    /// </summary>
    protected IFormatHelper FormatHelper { get; }

    protected ISizerLogging Logging { get; }

    /// <summary>
    /// The logger is fetched from Logging by name on every access. It is null when Logging is null,
    /// so callers use "?.".
    /// </summary>
    protected ISizerLogger Logger => Logging?.GetLogger("Sizer4Printing");

    /// <summary>
    ///     The motor.
    /// </summary>
    protected IReadOnlyMotor Motor { get; }

    /// <summary>
    ///     The axis.
    /// </summary>
    protected IReadOnlyAxis Axis { get; }

    private IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> GetDriveSystemDetails { get; }

    private IDriveSystemBrakingResistorFactory BrakingResistorFactory { get; }

    protected IConverterDataProviderForDriveSystemFactory ConverterDataProviderForDriveSystemFactory { get; }

    private IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }

    private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }

    private IAxisDataForMotorFactory AxisDataForMotorFactory { get; }

    protected IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

    /// <summary>
    /// This is null until Initialize succeeds and again after Deinitialize. Subclasses may also set
    /// it.
    /// </summary>
    protected GetDriveSystemDetailsResult GetDriveSystemDetailsResult { get; set; }

    /// <summary>
    /// True only while a stored details result carries a MotorProductDataId. It is false before
    /// Initialize, after Deinitialize, and when the request produced no input.
    /// </summary>
    protected bool HasDataId => GetDriveSystemDetailsResult?.MotorProductDataId != null;

    protected DriveSystemDataInitializer(IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> detailsService, IDriveSystemBrakingResistorFactory brakingResistorFactory, IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory, IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IAxisDataForMotorFactory axisDataForMotorFactory, IFormatHelper formatHelper, ISizerLogging logger, IReadOnlyAxis axis, IConfigInputBuilderFactory configInputBuilderFactory)
    {
        GetDriveSystemDetails = detailsService;
        BrakingResistorFactory = brakingResistorFactory;
        ConverterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
        ConfigResultsProviderFactory = configResultsProviderFactory;
        LoadDataProviderFactory = loadDataProviderFactory;
        AxisDataForMotorFactory = axisDataForMotorFactory;
        FormatHelper = formatHelper;
        Logging = logger;
        Axis = axis;
        ConfigInputBuilderFactory = configInputBuilderFactory;
        // Axis is dereferenced here without a null check, so the constructor needs a non-null
        // axis. Motor is a snapshot taken at construction time.
        Motor = Axis.GetMotor();
    }

    /// <summary>
    ///     Initialize this object.
    /// </summary>
    public void Initialize()
    {
        // The input factory receives a null default-factors service.
        IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> defaultFactorsService = null;
        // The motor is read again from the axis here instead of using the cached Motor, so a motor
        // changed after construction is picked up.
        GetDriveSystemDetailsInputFactory getDriveSystemDetailsInputFactory = new(Axis, Axis?.GetMotor(), true, true, BrakingResistorFactory, ConverterDataProviderForDriveSystemFactory, ConfigResultsProviderFactory, LoadDataProviderFactory, AxisDataForMotorFactory, defaultFactorsService);
        GetDriveSystemDetailsInput input = getDriveSystemDetailsInputFactory.GetInputData();
        // With no input, any earlier result stays in place and is not cleared.
        if (input == null)
            return;

        // The synchronous request overwrites any earlier result.
        GetDriveSystemDetailsResult = GetDriveSystemDetails.RequestSync(input);
    }

    /// <summary>
    /// Clearing the result makes HasDataId false until Initialize runs again.
    /// </summary>
    public void Deinitialize() => GetDriveSystemDetailsResult = null;
}
