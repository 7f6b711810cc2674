/*
 * Builds a fresh GetDriveCliqProviders strategy on every Create call, together with a
 * ControllerStateMachine that pairs that strategy with the injected provider service and the
 * controller logger. The constructor only stores its dependencies. The project, config input
 * builder factory, globalization and change observer go to the strategy. The service and logger go
 * to the state machine.
 */
using Desktop.DQ.UI.Backend.Interfaces;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DQ.UI.Backend.ControllerContext.Factories;

public sealed class GetDQProvidersControllerStrategyFactory : IGetDQProvidersControllerStrategyFactory
{
    private readonly IProject _project;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly ISizerGlobalization _globalization;
    private readonly IChangeObserver _changeObserver;
    private readonly ISizerLogger? _logger;
    private readonly ISS_GetDriveCliqProviders _getDriveCliqProviders;

    public GetDQProvidersControllerStrategyFactory
    (
        IProject project,
        IConfigInputBuilderFactory configInputBuilderFactory,
        ISizerGlobalization globalization,
        IChangeObserver changeObserver,
        ISizerLogging logging,
        ISS_GetDriveCliqProviders getDriveCliqProviders
    )
    {
        _project = project;
        _configInputBuilderFactory = configInputBuilderFactory;
        _globalization = globalization;
        _changeObserver = changeObserver;
        // Stays null when logging is null. The state machine takes the logger as nullable, so no
        // logger is created in that case.
        _logger = logging?.GetLogger("Controller");
        _getDriveCliqProviders = getDriveCliqProviders;
    }

    public (IGetDriveCliqProvidersControllerStrategy, IControllerStateMachine) Create()
    {
        var strategy = new GetDriveCliqProvidersControllerStrategy(_project,_configInputBuilderFactory, _globalization, _changeObserver);
        // The state machine gets the same strategy instance that is returned, so callers drive the
        // machine through that strategy.
        var stateMachine = new ControllerStateMachine<ISS_GetDriveCliqProviders, GetDriveCliqProvidersInput, GetDriveCliqProvidersResult>
            (_getDriveCliqProviders, strategy, _logger);

        return (strategy, stateMachine);
    }
}
