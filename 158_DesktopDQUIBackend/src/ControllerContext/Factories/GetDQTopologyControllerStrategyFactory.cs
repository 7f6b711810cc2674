/*
 * Creates, per device id, a GetDriveCliqTopology strategy and a ControllerStateMachine that runs
 * the injected topology service through that strategy. The constructor stores the project, logger,
 * topology provider factory and event subscription manager factory. Create resolves the device's
 * DriveCliq adapter from the project and hands it, with both factories, to the strategy. The
 * service and logger go to the state machine.
 */
using Desktop.DQ.Infrastructure.Broker.EventManagers;
using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.Common.UI.Backend.Controller;
using Siemens.Sizer.Logging.Interfaces;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DQ.UI.Backend.ControllerContext.Factories;

/// <inheritdoc cref="IGetDQTopologyControllerStrategyFactory" />
public sealed class GetDQTopologyControllerStrategyFactory : IGetDQTopologyControllerStrategyFactory
{
    private readonly IProject _project;
    private readonly ISizerLogger? _logger;
    private readonly IDQTopologyProviderFactory _topologyProviderFactory;
    private readonly IDQEventSubscriptionManagerFactory _eventManagerFactory;
    private readonly ISS_GetDriveCliqTopology _getDriveCliqTopology;

    public GetDQTopologyControllerStrategyFactory
    (
        IProject project,
        ISizerLogging logging,
        IDQTopologyProviderFactory topologyProviderFactory,
        IDQEventSubscriptionManagerFactory eventManagerFactory,
        ISS_GetDriveCliqTopology getDriveCliqTopology)
    {
        _project = project;
        _logger = logging?.GetLogger("Controller");
        _topologyProviderFactory = topologyProviderFactory;
        _eventManagerFactory = eventManagerFactory;
        _getDriveCliqTopology = getDriveCliqTopology;
    }

    public (IGetDriveCliqTopologyControllerStrategy, IControllerStateMachine) Create(string deviceId)
    {
        var strategy = new GetDriveCliqTopologyControllerStrategy
        (
            dqAdapter: _project.GetDriveCliqAdapter(deviceId),
            _topologyProviderFactory,
            _eventManagerFactory
        );

        // Shares the strategy instance that is also returned to the caller.
        var stateMachine = new ControllerStateMachine<ISS_GetDriveCliqTopology, GetDriveCliqTopologyInput, GetDriveCliqTopologyResult>
        (
            _getDriveCliqTopology,
            strategy,
            _logger
        );

        return (strategy, stateMachine);
    }
}
