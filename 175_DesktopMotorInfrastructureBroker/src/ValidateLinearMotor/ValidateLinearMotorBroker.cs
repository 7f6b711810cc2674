/*
 * Connects the linear-motor validation service to the broker framework. The constructor keeps the
 * service and the factories. For a given axis, CreateVSController builds a
 * ValidateLinearMotorBrokerStrategy and wraps it, together with the service and the base Logger,
 * in a BrokerStateMachine. It differs from the rotary brokers in taking a linear-motor load data
 * provider factory, which the strategy uses to build its load provider.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Broker.Common;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Broker.ValidateLinearMotor;

public class ValidateLinearMotorBroker : BrokerBaseNewGeneration, IValidateLinearMotorBroker
{
    /// <summary>
    /// The one service instance passed to every state machine that CreateVSController builds.
    /// </summary>
    private readonly IServiceBase<ValidateLinearMotorInput, ValidateLinearMotorResult> _validationService;
    private readonly IConverterDataProviderFactory _converterDataProviderFactory;
    /// <summary>
    /// Holds the ISizerObserver from the constructor, typed as IChangeObserver. The same object
    /// also goes to the base constructor.
    /// </summary>
    private readonly IChangeObserver _changeObserver;
    private readonly ISizerLogging _logging;
    private readonly ILoad4DimensioningNotificationHandlerFactory _loadNotificationHandlerFactory;
    private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

    private IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }
    /// <summary>
    /// The linear-motor load factory. It goes to the strategy's own field, because the strategy
    /// passes null to its base for the rotary load factory.
    /// </summary>
    private ILoadDataProviderForLinearMotorsFactory LoadProviderFactory { get; }
    private IMechanicalSystemDataFactory MechanicalSystemDataFactory { get; }
    /// <summary>
    /// Public and settable. The strategy receives whatever value it has at the moment
    /// CreateVSController runs.
    /// </summary>
    public ISizerGlobalization Globalization { get; set; }

    public ValidateLinearMotorBroker(IServiceBase<ValidateLinearMotorInput, ValidateLinearMotorResult> validationService, IProject project, ISizerObserver changeObserver,
        ISizerLogging logging, IConverterDataProviderFactory converterDataProviderFactory,
        IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForLinearMotorsFactory loadProviderFactory,
        ISizerGlobalization globalization, IMechanicalSystemDataFactory mechanicalSystemDataFactory, ILoad4DimensioningNotificationHandlerFactory loadNotificationHandlerFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(project, changeObserver, logging)
    {
        _validationService = validationService;
        _changeObserver = changeObserver;
        _logging = logging;
        _converterDataProviderFactory = converterDataProviderFactory;
        ConfigResultsProviderFactory = configResultsProviderFactory;
        LoadProviderFactory = loadProviderFactory;
        Globalization = globalization;
        MechanicalSystemDataFactory = mechanicalSystemDataFactory;
        _loadNotificationHandlerFactory = loadNotificationHandlerFactory;
        _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
    }

    protected override IBrokerStateMachine CreateVSController(IAxis axis)
    {
        // A new strategy is built on each call, so every axis gets its own strategy while sharing
        // this broker's factories, observer and logger.
        var brokerStrategy = new ValidateLinearMotorBrokerStrategy(axis, _changeObserver,
            Globalization, _logging, ConfigResultsProviderFactory,
             LoadProviderFactory, MechanicalSystemDataFactory, _loadNotificationHandlerFactory, _auxiliaryInterfacesFactory);

        // Pairs the shared service with the new strategy. The base class's Logger is used, not the
        // _logging field.
        IBrokerStateMachine stateMachine =
            new BrokerStateMachine<IServiceBase<ValidateLinearMotorInput, ValidateLinearMotorResult>, ValidateLinearMotorInput,
                ValidateLinearMotorResult>(_validationService, brokerStrategy, Logger);
        return stateMachine;
    }
}
