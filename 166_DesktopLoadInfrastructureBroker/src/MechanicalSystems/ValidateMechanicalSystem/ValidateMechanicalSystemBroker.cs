/*
 * Creates, for each axis, the state machine that runs the mechanical-system validation service for
 * that axis. Following or sub axes receive an EmptyBrokerStrategy. Any other axis receives a
 * ValidateMechanicalSystemBrokerStrategy built from its load adapter, the change observer
 * inherited from the base class and the injected calculator factory, which that strategy uses to
 * build the service input.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Broker.Common;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Broker.MechanicalSystems.ValidateMechanicalSystem;

public class ValidateMechanicalSystemBroker : BrokerBaseNewGeneration, IValidateMechanicalSystemBroker
{
    private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;
    /// <summary>
    /// This field is held through the generic service interface, so the state machine below takes
    /// IServiceBase as its service type parameter instead of a dedicated service interface.
    /// </summary>
    private readonly IServiceBase<ValidateMechanicalSystemInput, ValidateMechanicalSystemResult> _validationService;

    public ValidateMechanicalSystemBroker(IServiceBase<ValidateMechanicalSystemInput, ValidateMechanicalSystemResult> validationService, IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
        IProject project, IChangeObserver changeObserver, ISizerLogging logging) : base(project, changeObserver, logging)
    {
        _validationService = validationService;
        _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
    }

    protected override IBrokerStateMachine CreateVSController(Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis axis)
    {
        // The cast to the strategy interface lets the two branches of the conditional share one
        // type.
        var strategy = axis.GetLoadDistributionSettings().IsFollowingOrSubAxis()
            ? (IBrokerStrategy<ValidateMechanicalSystemInput, ValidateMechanicalSystemResult>)new EmptyBrokerStrategy<ValidateMechanicalSystemInput, ValidateMechanicalSystemResult>()
            : new ValidateMechanicalSystemBrokerStrategy(axis.GetLoadAdapter(), ChangeObserver, _mechanicalSystemCalculatorFactory);
        return new BrokerStateMachine<IServiceBase<ValidateMechanicalSystemInput, ValidateMechanicalSystemResult>, ValidateMechanicalSystemInput, ValidateMechanicalSystemResult>(_validationService, strategy, Logger);
    }
}
