/*
 * Builds, for each axis, the state machine that runs the product-series-combination validation
 * service. The base class receives the project, the change observer and the logging. The protected
 * CreateVSController override pairs the service with a new
 * ValidateMotorFreqConvCombinationBrokerStrategy for the given axis. That strategy is built from
 * the project, the motor data and converter factories and the same change observer, all of which
 * are kept as fields for this purpose.
 */
using Desktop.Common.Infrastructure.Broker;
using Shared.Axis.Infrastructure.Factories;
using JetBrains.Annotations;
using Shared.Axis.ApplicationServices.VS_ValidateProductSeriesCombination;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;

namespace Desktop.Axis.Infrastructure.Broker.ValidateMotorFreqConvCombination
{
    /// <summary>
    /// The <see cref="IValidateMotorFreqConvCombinationBroker"/> class.
    /// </summary>
    public class ValidateMotorFreqConvCombinationBroker : BrokerBaseNewGeneration, IValidateMotorFreqConvCombinationBroker
    {
        /// <summary>
        /// Shared by every state machine this broker creates; only the strategy is per axis.
        /// </summary>
        private readonly IVS_ValidateProductSeriesCombination _validationService;
        private readonly IProject _project;

        private readonly IMotorDataProviderForAxisFactory _motorDataProviderFactory;
        private readonly IConverterForAxisFactory _converterForAxisFactory;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateMotorFreqConvCombinationBroker"/> class.
        /// </summary>
        public ValidateMotorFreqConvCombinationBroker(
            [NotNull] IVS_ValidateProductSeriesCombination validationService,
            [NotNull] IProject project,
            [NotNull] IMotorDataProviderForAxisFactory motorDataProviderFactory,
            [NotNull] IConverterForAxisFactory converterForAxisFactory,
            [NotNull] IChangeObserver changeObserver,
            [NotNull] ISizerLogging logging)
            : base(project, changeObserver, logging)
        {
            _validationService = validationService;
            // The project is passed to the base and also kept here, because the strategy
            // constructor takes it as its first argument.
            _project = project;
            _motorDataProviderFactory = motorDataProviderFactory;
            _converterForAxisFactory = converterForAxisFactory;
            _changeObserver = changeObserver;
        }

        /// <inheritdoc/>
        protected override IBrokerStateMachine CreateVSController([NotNull] IAxis axis)
        {
            // A new strategy is created on each call, so each axis gets its own strategy and its
            // own change registrations.
            var controller = new ValidateMotorFreqConvCombinationBrokerStrategy(_project, axis, _motorDataProviderFactory, _converterForAxisFactory, _changeObserver);

            // The type arguments tie the service interface to its input and result types, which
            // the strategy must produce and consume.
            return new BrokerStateMachine<IVS_ValidateProductSeriesCombination,
                ValidateProductSeriesCombinationInput, ValidateProductSeriesCombinationResult>(_validationService, controller, Logger);
        }
    }
}
