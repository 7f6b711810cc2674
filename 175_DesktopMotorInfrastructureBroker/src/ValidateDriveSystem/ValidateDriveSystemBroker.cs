/*
 * Provides drive-system validation for each axis. The broker stores the injected validation
 * service and factories. On each CreateVSController call it builds a
 * ValidateDriveSystemBrokerStrategy for the given axis from those dependencies and hands the
 * strategy, the service and the base logger to a BrokerStateMachine. The broker holds no per-axis
 * state; everything axis-specific lives in the strategy it creates.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.VS_ValidateDriveSystem;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.Infrastructure.Broker.ValidateDriveSystem
{
    /// <summary>
    /// Every state machine created here shares one validation service and the same factory
    /// instances.
    /// </summary>
    public class ValidateDriveSystemBroker : BrokerBaseNewGeneration, IValidateDriveSystemBroker
    {
        private readonly IServiceBase<ValidateDriveSystemInput, ValidateDriveSystemResult> _validationService;
        private readonly IChangeObserver _changeObserver;
        private readonly ISizerLogging _logging;
        private readonly IDriveSystemBrakingResistorFactory _brakingResistorFactory;
        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
        private readonly ILoad4DimensioningNotificationHandlerFactory _loadNotificationHandlerFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        /// <summary>
        /// Read each time a strategy is built, so a reassigned value affects only controllers
        /// created afterwards.
        /// </summary>
        public ISizerGlobalization Globalization { get; set; }

        /// <summary>
        /// The observer goes to the base class and is also kept as IChangeObserver for the
        /// strategies. The braking resistor factory is the one dependency this broker has beyond
        /// those of the adapter geared motor broker.
        /// </summary>
        public ValidateDriveSystemBroker(
            IServiceBase<ValidateDriveSystemInput, ValidateDriveSystemResult> validationService,
            IProject project,
            ISizerObserver changeObserver,
            ISizerLogging logging,
            IDriveSystemBrakingResistorFactory brakingResistorFactory,
            ISizerGlobalization globalization,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            ILoad4DimensioningNotificationHandlerFactory loadNotificationHandlerFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(project, changeObserver, logging)
        {
            _validationService = validationService;
            _changeObserver = changeObserver;
            _logging = logging;
            _brakingResistorFactory = brakingResistorFactory;
            Globalization = globalization;
            _configResultsProviderFactory = configResultsProviderFactory;
            _loadDataProviderFactory = loadDataProviderFactory;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
            _loadNotificationHandlerFactory = loadNotificationHandlerFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        protected override IBrokerStateMachine CreateVSController(IAxis axis)
        {
            // A fresh strategy per call keeps each axis's strategy state separate. The arguments
            // are passed positionally, so their order must match the strategy constructor.
            var strategy = new ValidateDriveSystemBrokerStrategy(
                axis, _changeObserver, Globalization, _logging,
                _brakingResistorFactory, _configResultsProviderFactory,
                _loadDataProviderFactory, _mechanicalSystemDataFactory,
                _loadNotificationHandlerFactory, _auxiliaryInterfacesFactory);

            return new BrokerStateMachine<IServiceBase<ValidateDriveSystemInput, ValidateDriveSystemResult>, ValidateDriveSystemInput, ValidateDriveSystemResult>(
                _validationService, strategy, base.Logger);
        }
    }
}
