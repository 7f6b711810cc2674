/*
 * Provides the shared initialization step for report data collectors about a non-geared motor. On
 * Initialize it builds a motor-details request for the axis's current motor, sends it
 * synchronously, and keeps the result and a motor-selected flag for derived classes. Deinitialize
 * drops the result. A failure while building the request is logged and leaves the stored state
 * untouched.
 */
using System;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Printing.DataCollector.NonGearedData;

/// <summary>
/// The constructor is protected, so only derived collectors create instances and read the stored
/// result, flag and factories.
/// </summary>
public class NonGearedMotorDataInitializer : IDataInitialize
{
	protected const double DefaultResolution = 96.0;

	private IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> GetMotorDetails { get; }

	protected IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }

	protected ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
    
	protected IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

	public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

    protected IFormatHelper FormatHelper { get; }

    /// <summary>
    /// Gets the Logger instance.
    /// </summary>
    protected ISizerLogger Logger => this.Logging?.GetLogger("Sizer4Printing");

    private ISizerLogging Logging { get; }
    
    /// <summary>
    /// The currently selected motor.
    /// </summary>
    protected IReadOnlyMotor? Motor => this.Axis?.GetMotor();

    /// <summary>
    /// The currently selected axis entry.
    /// </summary>
    protected IReadOnlyAxis? Axis { get; }

    /// <summary>
    /// False until a successful Initialize; Deinitialize does not reset it.
    /// </summary>
    protected bool IsMotorSelected { get; set; }
    
    /// <summary>
    /// Set only by a successful Initialize and cleared again by Deinitialize.
    /// </summary>
    protected GetMotorDetailsResult? MotorDetailsResult { get; private set; }

    protected NonGearedMotorDataInitializer(
        IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IFormatHelper formatHelper,
        ISizerLogging logger,
        IReadOnlyAxis axis,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
    {
        this.GetMotorDetails = getMotorDetails;
        this.ConfigResultsProviderFactory = configResultsProviderFactory;
        this.LoadDataProviderFactory = loadDataProviderFactory;
        this.FormatHelper = formatHelper;
        this.Logging = logger;
        this.Axis = axis;
        this.ConfigInputBuilderFactory = configInputBuilderFactory;
        this.AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
    }

    /// <summary>
    /// Wraps a plain double as SZDouble and passes null through; for example 2.5 becomes an
    /// SZDouble holding 2.5.
    /// </summary>
    public static SZDouble? CheckValue(double? value)
    {
        if (!value.HasValue)
        {
            return null;
        }
        var szValue = new SZDouble(value.Value);
        return szValue;
    }
    /// <summary>
    /// Returns the value unchanged, so callers can apply CheckValue to both double? and SZDouble?
    /// sources alike.
    /// </summary>
    public static SZDouble? CheckValue(SZDouble? value)
    {
        return value;
    }
    
    /// <inheritdoc />
    public void Initialize()
    {
        // A null input means building it threw. The flag and any earlier result are then kept as
        // they were.
        var getMotorDetailsInput = this.CreateGetMotorDetailsInputData(this.Axis);
        if (getMotorDetailsInput == null)
        {
            return;
        }
        // Motor is re-read from the axis on each access; with no axis or no motor the flag becomes
        // false.
        this.IsMotorSelected = this.Motor?.IsMotorOrDriveSystemSelectedAndAvailableInDatabase() ?? false;
        this.MotorDetailsResult = this.GetMotorDetails.RequestSync(getMotorDetailsInput);
    }

    /// <inheritdoc />
    public void Deinitialize()
    {
        this.MotorDetailsResult = null;
    }

    /// <summary>
    /// The motor may be null here and is handed to the factory as it is. Any exception from
    /// building the input is logged as a warning and turned into a null return.
    /// </summary>
    private GetMotorDetailsInput? CreateGetMotorDetailsInputData(IReadOnlyAxis? axis)
    {
        try
        {
            var motor = axis?.GetMotor();

            var serviceInputFactory = new ServiceInputFactory(axis, motor, true, true, this.ConfigResultsProviderFactory, this.LoadDataProviderFactory, this.AuxiliaryInterfacesFactory);
            return serviceInputFactory.CreateGetMotorDetailsInput();
        }
        catch (Exception exception)
        {
            // Logger is null when no logging service was injected, hence the conditional call.
            this.Logger?.Warning(exception, "Exception occurred in printing");
            return null;
        }
    }
}
