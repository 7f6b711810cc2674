/*
 * Connects an axis-voltage calculation service to the shared broker machinery. The project, change
 * observer and logging go to the base class. For each axis, CreateVSController builds a strategy
 * bound to that axis and wraps it, together with the service, in a BrokerStateMachine.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.ApplicationServices.VS_CalculateAxisVoltage;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.Infrastructure.Broker.CalculateAxisVoltageBroker;

public class CalculateAxisVoltageBroker : BrokerBaseNewGeneration, ICalculateAxisVoltageBroker
{
    private readonly IServiceBase<CalculateAxisVoltageInput, CalculateAxisVoltageResult> _calculateAxisVoltageService;
    private readonly IChangeObserver _changeObserver;

    public CalculateAxisVoltageBroker(IProject project, IServiceBase<CalculateAxisVoltageInput, CalculateAxisVoltageResult> calculateAxisVoltageService, IChangeObserver changeObserver, ISizerLogging logging) : base(project, changeObserver, logging)
    {
        _calculateAxisVoltageService = calculateAxisVoltageService;
        // The observer is passed to the base and also kept here, because each strategy built below
        // needs it to register for changes.
        _changeObserver = changeObserver;
    }

    /// <summary>
    /// Each call creates a fresh strategy and state machine for the given axis. The single injected
    /// service instance is shared by every state machine this broker creates.
    /// </summary>
    protected override IBrokerStateMachine CreateVSController(IAxis axis)
    {
        var brokerStrategyInstance = new CalculateAxisVoltageBrokerStrategy(axis, _changeObserver);
        return new BrokerStateMachine<IServiceBase<CalculateAxisVoltageInput, CalculateAxisVoltageResult>, CalculateAxisVoltageInput, CalculateAxisVoltageResult>(_calculateAxisVoltageService, brokerStrategyInstance, Logger);
    }
}
