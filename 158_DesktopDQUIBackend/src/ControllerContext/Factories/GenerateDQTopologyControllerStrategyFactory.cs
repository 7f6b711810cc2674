/*
 * Builds, for one device id, a topology-generation controller strategy and pairs it with a
 * ControllerStateMachine that holds the shared topology-generation service, the strategy and the
 * "Controller" logger.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.DQ.ApplicationServices.SS_GenerateDriveCliqTopology;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DQ.UI.Backend.ControllerContext.Factories;

public sealed class GenerateDQTopologyControllerStrategyFactory : IGenerateDQTopologyControllerStrategyFactory
{
    private readonly ISizerLogger _logger;
    private readonly IDQArrangementInfoProviderFactory _arrangementInfoProviderFactory;
    private readonly IDQCableProviderFactory _cableProviderFactory;
    private readonly ISS_GenerateDriveCliqTopology _generateTopology;

    public GenerateDQTopologyControllerStrategyFactory(ISizerLogging logging, IDQArrangementInfoProviderFactory arrangementInfoProviderFactory,
        IDQCableProviderFactory cableProviderFactory, ISS_GenerateDriveCliqTopology generateTopology)
    {
        // The logger stays null when no logging instance is given, and the null logger is passed
        // on to each state machine.
        _logger = logging?.GetLogger("Controller");
        _arrangementInfoProviderFactory = arrangementInfoProviderFactory;
        _cableProviderFactory = cableProviderFactory;
        _generateTopology = generateTopology;
    }

    /// <summary>
    /// Each call makes a new strategy and state machine, while the arrangement-info factory,
    /// cable-provider factory and topology service are shared by every pair this factory creates.
    /// </summary>
    public (IGenerateTopologyControllerStrategy strategy, IControllerStateMachine stateMachine) Create(string deviceId)
    {
        GenerateTopologyControllerStrategy strategy = new GenerateTopologyControllerStrategy(deviceId, _arrangementInfoProviderFactory, _cableProviderFactory);

        // The generic arguments tie the state machine to the service interface and to the input
        // and result types that the strategy's base type works with.
        ControllerStateMachine<ISS_GenerateDriveCliqTopology,
                               GenerateDriveCliqTopologyInput,
                               GenerateDriveCliqTopologyResult>
            stateMachine = new(_generateTopology, strategy, _logger);

        return (strategy, stateMachine);
    }
}
