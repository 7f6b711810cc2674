/*
 * Builds a LinearMotorOptionsController for a given axis. It holds the configuration services,
 * change observer, globalization, input-builder factory and logger that every controller shares.
 * Each Create call makes three new strategies bound to that axis and the current culture. The
 * caller still has to call Initialize on the returned controller.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor;

public class LinearMotorOptionsControllerFactory : ILinearMotorOptionsControllerFactory
{
    /// <summary>
    /// Handed to the get and change strategies of every created controller; the reset strategy does
    /// not receive it.
    /// </summary>
    private readonly IChangeObserver _changeObserver;
    public IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfigurationService { get; }
    public IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> ChangeConfigurationService { get; }
    public IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfigurationService { get; }

    public IOpDataAvailabilityCheckerFactory OpDataAvailabilityCheckerFactory { get; }

    public ISizerGlobalization Globalization { get; }
    public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }
    public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

    public LinearMotorOptionsControllerFactory(IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService,
        IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService,
        IOpDataAvailabilityCheckerFactory opDataAvailabilityCheckerFactory, IChangeObserver changeObserver, ISizerGlobalization globalization,
        INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory, IConfigInputBuilderFactory configInputBuilderFactory, ISizerLogging? logging)
    {
        _changeObserver = changeObserver;
        GetConfigurationService = getConfigurationService;
        ChangeConfigurationService = changeConfigurationService;
        StartConfigurationService = startConfigurationService;
        OpDataAvailabilityCheckerFactory = opDataAvailabilityCheckerFactory;
        Globalization = globalization;
        NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
        ConfigInputBuilderFactory = configInputBuilderFactory;
        // The logger is requested once under the "Controller" category. If logging is null, Logger
        // stays null and every controller gets a null logger.
        Logger = logging?.GetLogger("Controller");
    }


    /// <summary>
    /// Each call returns an independent controller with its own strategies and state machines,
    /// sharing only the services held here. The current culture is read at creation time, so a
    /// later culture change does not reach strategies that already exist.
    /// </summary>
    public ILinearMotorOptionsController Create(IAxis axis)
    {
        return new LinearMotorOptionsController(GetConfigurationService, ChangeConfigurationService, StartConfigurationService,
            new LinearMotorGetConfigurationControllerStrategy(axis, _changeObserver, ConfigInputBuilderFactory, Globalization.GetCurrentCulture()), OpDataAvailabilityCheckerFactory,
            new LinearMotorChangeConfigurationControllerStrategy(axis, _changeObserver, Globalization.GetCurrentCulture()),
            new LinearMotorResetOptionsControllerStrategy(axis, ConfigInputBuilderFactory, Globalization.GetCurrentCulture()), axis, NewUpdateMotorArticleControllerFactory, Logger);
    }

    /// <summary>
    /// Fixed at construction and passed unchanged to each created controller.
    /// </summary>
    private ISizerLogger? Logger { get; }
}
