/*
 * Builds, for one axis, a possible-connections strategy and the ControllerStateMachine that runs
 * the possible-connections service with it. The factories, provider, service, change observer and
 * logger come in through the constructor. They are shared by every pair that Create returns, while
 * the axis and globalization are supplied per call.
 */
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Cable.ApplicationServices.SS_GetPossibleConnections;

using Desktop.Common.UI.Backend.Controller; // Für ControllerStateMachine und IControllerStrategy
using Desktop.Cable.UI.Backend.Interfaces; // Für IPossibleConnectionsControllerStrategyFactory
using Siemens.Sizer.Logging.Interfaces; // Für ISizerLogger
using Shared.Axis.Infrastructure.Adapter.Interfaces; // Für IAxis
using Shared.Common.Infrastructure.Globalization; // Für ISizerGlobalization

using System; // Für ValueTuple

namespace Desktop.Cable.UI.Backend;

public class PossibleConnectionsControllerStrategyFactory
    : IPossibleConnectionsControllerStrategyFactory
{
    public PossibleConnectionsControllerStrategyFactory(
        ISelectedMotorInfoFactory selectedMotorInfoFactory,
        ISelectedConverterInfoFactory selectedConverterInfoFactory,
        ISelectedConverterInfoFactory4DriveSystem selectedConverterInfoFactory4DriveSystem,
        IEncoderEvaluationInterfaceProvider encoderEvaluationInterfaceProvider,
        ISS_GetPossibleConnections getPossibleConnections,
        IChangeObserver changeObserver,
        ISizerLogger logger)
    {
        SelectedMotorInfoFactory = selectedMotorInfoFactory;
        SelectedConverterInfoFactory = selectedConverterInfoFactory;
        SelectedConverterInfoFactory4DriveSystem = selectedConverterInfoFactory4DriveSystem;
        EncoderEvaluationInterfaceProvider = encoderEvaluationInterfaceProvider;
        GetPossibleConnections = getPossibleConnections;
        ChangeObserver = changeObserver;
        Logger = logger;
    }

    private ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
    private ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }
    private ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem { get; }
    private IEncoderEvaluationInterfaceProvider EncoderEvaluationInterfaceProvider { get; }
    private ISS_GetPossibleConnections GetPossibleConnections { get; }
    private IChangeObserver ChangeObserver { get; }
    private ISizerLogger Logger { get; } // ISizerLogger

    /// <summary>
    /// Each call creates a new strategy and state machine. The same strategy object is handed to
    /// the state machine and returned as the result view, so the caller reads state and results
    /// from the object the state machine updates. Create itself does not call RegisterForEvents on
    /// the strategy.
    /// </summary>
    public (IControllerStrategyResult<GetPossibleConnectionsResult>, IControllerStateMachine) Create(
        IAxis axis,
        ISizerGlobalization globalization)
    {
        var strategy = new PossibleConnectionsControllerStrategy(
            axis,
            SelectedMotorInfoFactory,
            SelectedConverterInfoFactory,
            SelectedConverterInfoFactory4DriveSystem,
            EncoderEvaluationInterfaceProvider,
            ChangeObserver,
            globalization);

        var stateMachine = new ControllerStateMachine<ISS_GetPossibleConnections, GetPossibleConnectionsInput, GetPossibleConnectionsResult>(
            GetPossibleConnections,
            strategy,
            Logger);

        return (strategy, stateMachine);
    }
}
