/*
 * Connects the plain-motor validation service to the broker framework. The constructor keeps the
 * service and the factories. For a given axis, CreateVSController builds a
 * ValidateMotorBrokerStrategy from those factories and wraps it, together with the service and the
 * base Logger, in a BrokerStateMachine. The strategy decides relevance and moves data between the
 * axis, the service and the motor. The state machine drives it against the service.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.Infrastructure.Broker.Common;
using Desktop.Common.Infrastructure.Broker;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.VS_ValidateMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Broker.ValidateMotor;

public class ValidateMotorBroker : BrokerBaseNewGeneration, IValidateMotorBroker
{
    /// <summary>
    /// The one service instance passed to every state machine that CreateVSController builds.
    /// </summary>
    private readonly IServiceBase<ValidateMotorInput, ValidateMotorResult> _validationService;
    /// <summary>
    /// Holds the ISizerObserver from the constructor, typed as IChangeObserver. The same object
    /// also goes to the base constructor.
    /// </summary>
    private readonly IChangeObserver _changeObserver;
    private readonly ISizerLogging _logging;
    private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
    private readonly ILoad4DimensioningNotificationHandlerFactory _loadNotificationHandlerFactory;
    private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

    private IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }
    private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
    /// <summary>
    /// Public and settable. The strategy receives whatever value it has at the moment
    /// CreateVSController runs.
    /// </summary>
    public ISizerGlobalization Globalization { get; set; }

    public ValidateMotorBroker(IServiceBase<ValidateMotorInput, ValidateMotorResult> validationService, IProject project, ISizerObserver changeObserver,
        ISizerLogging logging, IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, ISizerGlobalization globalization, IMechanicalSystemDataFactory mechanicalSystemDataFactory,
        ILoad4DimensioningNotificationHandlerFactory loadNotificationHandlerFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(project, changeObserver, logging)
    {
        _validationService = validationService;
        _changeObserver = changeObserver;
        _logging = logging;
        ConfigResultsProviderFactory = configResultsProviderFactory;
        LoadDataProviderFactory = loadDataProviderFactory;
        Globalization = globalization;
        _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
        _loadNotificationHandlerFactory = loadNotificationHandlerFactory;
        _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
    }

    protected override IBrokerStateMachine CreateVSController(IAxis axis)
    {
        // A new strategy is built on each call, so every axis gets its own strategy while sharing
        // this broker's factories, observer and logger.
        var brokerStrategy = new ValidateMotorBrokerStrategy(axis, _changeObserver, Globalization, 
            _logging, ConfigResultsProviderFactory, LoadDataProviderFactory, _mechanicalSystemDataFactory, _loadNotificationHandlerFactory, _auxiliaryInterfacesFactory);

        // Pairs the shared service with the new strategy. The base class's Logger is used, not the
        // _logging field.
        IBrokerStateMachine stateMachine =
            new BrokerStateMachine<IServiceBase<ValidateMotorInput, ValidateMotorResult>, ValidateMotorInput,
                ValidateMotorResult>(_validationService, brokerStrategy, Logger);
        return stateMachine;
    }
}
