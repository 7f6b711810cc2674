/*
 * Creates, per device id, a GetRecommendedDQCables strategy and a ControllerStateMachine that runs
 * the injected recommended-cables service through it. The controller logger is passed along and is
 * null when logging is null.
 */
using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.Common.UI.Backend.Controller;
using Siemens.Sizer.Logging.Interfaces;
using Shared.DQ.ApplicationServices.SS_GetRecommendedDQCables;
using Shared.DQ.Infrastructure.Factories.Interfaces;

namespace Desktop.DQ.UI.Backend.ControllerContext.Factories;
public sealed class GetRecommendedDQCablesControllerStrategyFactory : IGetRecommendedDQCablesControllerStrategyFactory
{
    private readonly ISizerLogger? _logger;
    private readonly IDQCableProviderFactory _cableProviderFactory;
    private readonly ISS_GetRecommendedDQCables _getRecommendedDQCables;

    public GetRecommendedDQCablesControllerStrategyFactory
    (
        ISizerLogging logging,
        IDQCableProviderFactory cableProviderFactory,
        ISS_GetRecommendedDQCables getRecommendedDQCables
    )
    {
        _logger = logging?.GetLogger("Controller");
        _cableProviderFactory = cableProviderFactory;
        _getRecommendedDQCables = getRecommendedDQCables;
    }
    public (IGetRecommendedDQCablesControllerStrategy, IControllerStateMachine) Create
    (
        string deviceId
    )
    {
        // The strategy receives the raw device id and the cable provider factory, not an adapter
        // resolved from a project.
        var strategy = new GetRecommendedDQCablesControllerStrategy(deviceId, _cableProviderFactory);

        // Typed as the interface so it fits the returned tuple; the same strategy instance is
        // returned alongside it.
        IControllerStateMachine stateMachine = new ControllerStateMachine<ISS_GetRecommendedDQCables, GetRecommendedDQCablesInput, GetRecommendedDQCablesResult>
        (
            _getRecommendedDQCables,
            strategy,
            _logger
        );

        return (strategy, stateMachine);
    }
}
