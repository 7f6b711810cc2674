/*
 * Creates, for each axis, the state machine that runs the load-characteristic validation service
 * against that axis. Following or sub axes get an EmptyBrokerStrategy. Every other axis gets a
 * ValidateLoadCharacteristicBrokerStrategy bound to the axis's load adapter, the change observer
 * inherited from the base class and the injected calculator factory. The logger passed to the
 * state machine also comes from the base class.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateLoadCharacteristicBroker;

public class ValidateLoadCharacteristicBroker : BrokerBaseNewGeneration, IValidateLoadCharacteristicBroker
{
    private readonly IVS_ValidateLoadCharacteristic _validationService;
    private readonly ILoadCharacteristicCalculatorFactory _loadCharacteristicCalculatorFactory;
    
    public ValidateLoadCharacteristicBroker(
        IVS_ValidateLoadCharacteristic validationService,
        ILoadCharacteristicCalculatorFactory loadCharacteristicCalculatorFactory,
        IProject project,
        IChangeObserver changeObserver,
        ISizerLogging logging)
        : base(project, changeObserver, logging)
    {
        _validationService = validationService;
        _loadCharacteristicCalculatorFactory = loadCharacteristicCalculatorFactory;
    }

    /// <summary>
    /// The strategy is chosen from the axis's load distribution settings as they are when this is
    /// called.
    /// </summary>
    protected override IBrokerStateMachine CreateVSController(Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis axis)
    {
        // The explicit cast to the strategy interface gives both branches of the conditional one
        // common type; without it the two concrete classes would not form a single expression.
        var strategy = axis.GetLoadDistributionSettings().IsFollowingOrSubAxis()
            ? (IBrokerStrategy<ValidateLoadCharacteristicInput, ValidateLoadCharacteristicResult>)new EmptyBrokerStrategy<ValidateLoadCharacteristicInput, ValidateLoadCharacteristicResult>()
            : new ValidateLoadCharacteristicBrokerStrategy(axis.GetLoadAdapter(), ChangeObserver, _loadCharacteristicCalculatorFactory);

        return new BrokerStateMachine<IVS_ValidateLoadCharacteristic, ValidateLoadCharacteristicInput, ValidateLoadCharacteristicResult>(_validationService, strategy, Logger);
    }
}
