/*
 * Creates a new cable-by-config strategy on each call and pairs it with a ControllerStateMachine
 * over the shared cable-by-config service, so callers receive both the data side and the state
 * machine together.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DQ.UI.Backend.ControllerContext.Factories;

public sealed class GetDQCableByConfigControllerStrategyFactory : IGetDQCableByConfigControllerStrategyFactory
{
    private readonly ISS_GetDriveCliqCableByConfig _getCableByConfig;
    private readonly ISizerLogger _logger;

    public GetDQCableByConfigControllerStrategyFactory(ISS_GetDriveCliqCableByConfig getCableByConfig, ISizerLogging logging)
    {
        _getCableByConfig = getCableByConfig;
        // The logger stays null when no logging instance is supplied.
        _logger = logging?.GetLogger("Controller");
    }

    public (IGetDriveCliqCableByConfigControllerStrategy strategy, IControllerStateMachine stateMachine) Create()
    {
        // The strategy takes no arguments here, unlike the topology strategy, which needs a device
        // id.
        GetDriveCliqConfigCableControllerStrategy strategy = new();

        ControllerStateMachine<ISS_GetDriveCliqCableByConfig,
                               GetDriveCliqCableByConfigInput,
                               GetDriveCliqCableByConfigResult>
            stateMachine = new(_getCableByConfig, strategy, _logger);

        return (strategy, stateMachine);
    }
}
