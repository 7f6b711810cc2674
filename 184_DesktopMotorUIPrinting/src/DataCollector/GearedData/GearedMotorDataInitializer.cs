/*
 * Fetches the geared-motor details that the printing collectors read, for one axis. Initialize
 * builds a service input from the axis and its motor, calls the details service synchronously and
 * stores the answer in GearedMotorDetailsResult. Derived collectors read that result through their
 * own properties, and Deinitialize clears it again. Initialize must run before any collecting. If
 * building the input fails, the failure is logged and the stored result is left as it was.
 */
using System;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Printing.DataCollector.GearedData;

public class GearedMotorDataInitializer : IDataInitialize
{
    protected const double DefaultResolution = 96.0;

    private IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> GetGearedMotorDetails { get; }
    protected IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }
    protected ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
    protected IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
    public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }
    protected IFormatHelper FormatHelper { get; }
    private Siemens.Sizer.Logging.Interfaces.ISizerLogging Logging { get; }
    /// <summary>
    /// Resolved from Logging on every access under the "Sizer4Printing" name; null when no logging
    /// instance was supplied.
    /// </summary>
    protected ISizerLogger? Logger => Logging?.GetLogger("Sizer4Printing");
    /// <summary>
    /// Re-read from Axis on every access, so it follows whatever motor the axis holds at that
    /// moment; null when Axis is null.
    /// </summary>
    protected IReadOnlyMotor? Motor => Axis?.GetMotor();
    protected IReadOnlyAxis? Axis { get; }

    protected bool IsMotorSelected { get; set; }
    protected GetGearedMotorDetailsResult? GearedMotorDetailsResult { get; private set; }

    protected GearedMotorDataInitializer(IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> detailsService,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IFormatHelper formatHelper, ISizerLogging logger,
        IReadOnlyAxis axis, IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
    {
        GetGearedMotorDetails = detailsService;
        ConfigResultsProviderFactory = configResultsProviderFactory;
        LoadDataProviderFactory = loadDataProviderFactory;
        FormatHelper = formatHelper;
        Logging = logger;
        Axis = axis;
        ConfigInputBuilderFactory = configInputBuilderFactory;
        AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
    }

    /// <summary>
    /// Maps null to null and wraps any other double in SZDouble. With the pass-through overload
    /// below, callers can hand either a double? or an SZDouble? source to the row builders without
    /// converting it first.
    /// </summary>
    public static SZDouble? CheckValue(double? value) =>
        value.HasValue ? new SZDouble(value.Value) : null;

    public static SZDouble? CheckValue(SZDouble? value) => value;

    public void Initialize()
    {
        // If building the input throws, the helper logs and returns null. Initialize then leaves
        // IsMotorSelected and GearedMotorDetailsResult untouched.
        var param = CreateGetGearedMotorDetailsInputData(Axis!);
        if (param == null) return;
        // The "is true" pattern turns a null motor, or a null result, into false.
        IsMotorSelected = Motor?.IsMotorOrDriveSystemSelectedAndAvailableInDatabase() is true;
        // Blocks until the details service answers; the collectors read only this stored result.
        GearedMotorDetailsResult = GetGearedMotorDetails.RequestSync(param);
    }

    /// <summary>
    /// Afterwards every derived property that walks down from the result yields null, so collectors
    /// return their empty blocks until Initialize runs again.
    /// </summary>
    public void Deinitialize() => GearedMotorDetailsResult = null;

    private GetGearedMotorDetailsInput? CreateGetGearedMotorDetailsInputData(IReadOnlyAxis axis)
    {
        try
        {
            var motor = axis?.GetMotor();
            // No default-factors service is supplied here; the null is cast to that service's
            // type.
            return new ServiceInputFactory(axis, motor, true, true, ConfigResultsProviderFactory,
                    LoadDataProviderFactory, AuxiliaryInterfacesFactory,
                    (IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>?)null)
                .CreateGetGearedMotorDetailsInput();
        }
        catch (Exception ex)
        {
            // The exception is logged as a warning rather than rethrown, and the null return makes
            // Initialize skip the service call.
            Logger?.Warning(ex, "Exception occurred in printing");
            return null;
        }
    }
}
