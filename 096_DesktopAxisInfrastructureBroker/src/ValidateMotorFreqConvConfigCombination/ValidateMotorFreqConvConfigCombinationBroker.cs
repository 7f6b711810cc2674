/*
 * Builds, for each axis, the state machine that runs the motor/converter-configuration validation
 * service. It uses a ValidateMotorConverterConfigCombinationBrokerStrategy for that axis, built
 * from the motor data and converter factories and the change observer. The project goes only to
 * the base class together with the observer and logging; unlike the strategy of the product-series
 * broker, this strategy does not take the project. The service, the factories and the observer are
 * held here and handed to every strategy this broker creates.
 */
using Desktop.Common.Infrastructure.Broker;
using Shared.Axis.Infrastructure.Factories;
using JetBrains.Annotations;
using Shared.Axis.ApplicationServices.VS_ValidateMotorConverterConfigCombination;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;

namespace Desktop.Axis.Infrastructure.Broker.ValidateMotorFreqConvConfigCombination
{
    /// <summary>
    /// The <see cref="IValidateMotorFreqConvConfigCombinationBroker"/> class.
    /// </summary>
    public class ValidateMotorFreqConvConfigCombinationBroker : BrokerBaseNewGeneration, IValidateMotorFreqConvConfigCombinationBroker
    {
        /// <summary>
        /// One service instance is shared by all axes; per-axis state lives in the strategy and on
        /// the axis.
        /// </summary>
        private readonly IVS_ValidateMotorConverterConfigCombination _validationService;

        private readonly IMotorDataProviderForAxisFactory _motorDataProviderForAxisFactory;
        private readonly IConverterForAxisFactory _converterForAxisFactory;
        /// <summary>
        /// Kept in addition to passing it to the base, because each strategy registers itself on
        /// this observer.
        /// </summary>
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateMotorFreqConvConfigCombinationBroker"/> class.
        /// </summary>
        public ValidateMotorFreqConvConfigCombinationBroker(
            [NotNull] IVS_ValidateMotorConverterConfigCombination validationService,
            [NotNull] IProject project,
            [NotNull] IMotorDataProviderForAxisFactory motorDataProviderForAxisFactory,
            [NotNull] IConverterForAxisFactory converterForAxisFactory,
            [NotNull] IChangeObserver changeObserver,
            [NotNull] ISizerLogging logging)
            : base(project, changeObserver, logging)
        {
            _validationService = validationService;
            _motorDataProviderForAxisFactory = motorDataProviderForAxisFactory;
            _converterForAxisFactory = converterForAxisFactory;
            _changeObserver = changeObserver;
        }

        /// <inheritdoc/>
        protected override IBrokerStateMachine CreateVSController([NotNull] IAxis axis)
        {
            // A fresh strategy is built per call, so each axis keeps its own motor and converter
            // subscriptions.
            var controller = new ValidateMotorConverterConfigCombinationBrokerStrategy(axis, _motorDataProviderForAxisFactory, _converterForAxisFactory, _changeObserver);

            // The generic arguments must match the strategy's input and result types for the state
            // machine to pass data between service and strategy.
            return new BrokerStateMachine<IVS_ValidateMotorConverterConfigCombination,
                ValidateMotorConverterConfigCombinationInput, ValidateMotorConverterConfigCombinationResult>(_validationService, controller, Logger);
        }
    }
}
