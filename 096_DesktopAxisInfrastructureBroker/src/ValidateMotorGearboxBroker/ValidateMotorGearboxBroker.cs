/*
 * Builds, for each axis, the state machine that runs the motor-gearbox validation. The service is
 * typed through the generic IServiceBase over its input and result types rather than a dedicated
 * interface. Each call pairs it with a new ValidateMotorGearboxBrokerStrategy built from the
 * load-distribution motor data factory and the change observer. The project, the observer and the
 * logging go to the base class.
 */
using Desktop.Common.Infrastructure.Broker;
using JetBrains.Annotations;
using Shared.Axis.ApplicationServices.VS_ValidateMotorGearbox;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;

namespace Desktop.Axis.Infrastructure.Broker.ValidateMotorGearboxBroker
{
    /// <summary>
    /// The <see cref="IValidateMotorGearboxBroker"/> class.
    /// </summary>
    public class ValidateMotorGearboxBroker : BrokerBaseNewGeneration, IValidateMotorGearboxBroker
    {
        /// <summary>
        /// The same generic interface appears as the first type argument of the state machine
        /// below.
        /// </summary>
        private readonly IServiceBase<ValidateMotorGearboxInput, ValidateMotorGearboxResult> _validationService;
        private readonly IMotorDataForLoadDistributionFactory _motorDataForLoadDistributionFactory;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateMotorGearboxBroker"/> class.
        /// </summary>
        public ValidateMotorGearboxBroker([NotNull] IServiceBase<ValidateMotorGearboxInput, ValidateMotorGearboxResult> validationService,
            [NotNull] IProject project,
            [NotNull] IMotorDataForLoadDistributionFactory motorDataForLoadDistributionFactory,
            [NotNull] IChangeObserver changeObserver,
            [NotNull] ISizerLogging logging)
            : base(project, changeObserver, logging)
        {
            _validationService = validationService;
            _motorDataForLoadDistributionFactory = motorDataForLoadDistributionFactory;
            _changeObserver = changeObserver;
        }

        /// <inheritdoc/>
        protected override IBrokerStateMachine CreateVSController([NotNull] IAxis axis)
        {
            // A new strategy per axis keeps registrations on each axis and its main/sub partner
            // separate.
            var controller = new ValidateMotorGearboxBrokerStrategy(axis, _motorDataForLoadDistributionFactory, _changeObserver);

            // Input and result types here must match the strategy's IBrokerStrategy arguments.
            return new BrokerStateMachine<IServiceBase<ValidateMotorGearboxInput, ValidateMotorGearboxResult>,
                ValidateMotorGearboxInput, ValidateMotorGearboxResult>(_validationService, controller, Logger);
        }
    }
}
