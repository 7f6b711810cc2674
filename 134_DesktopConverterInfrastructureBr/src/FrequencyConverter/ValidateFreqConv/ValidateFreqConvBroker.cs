/*
 * Connects a frequency-converter validation service to the shared broker machinery. The
 * constructor stores the service and the data factories. When the base class asks for a controller
 * for an axis, CreateVSController builds a strategy from those factories and pairs it with the
 * service in a BrokerStateMachine. The project, change observer and logging go to the base class,
 * and the observer is also kept here to hand to each strategy.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Siemens.Sizer.Logging.Interfaces;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.VS_ValidateFreqConv;

using Shared.Converter.Infrastructure.Factories.Interfaces;

using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Broker.FrequencyConverter.ValidateFreqConv
{
    public class ValidateFreqConvBroker : BrokerBaseNewGeneration, IValidateFreqConvBroker
    {
        private readonly IServiceBase<ValidateFreqConvInput, ValidateFreqConvResult> _validationService;
        private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
        private readonly IFreqConvDataFactory _freqConvDataFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory;
        private readonly IChangeObserver _changeObserver;
        private readonly ISizerGlobalization _globalization;

        public ValidateFreqConvBroker(
            IServiceBase<ValidateFreqConvInput, ValidateFreqConvResult> validationService,
            IProject project,
            IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
            IFreqConvDataFactory freqConvDataFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
            ISizerGlobalization globalization,
            ISizerLogging logging,
            IChangeObserver changeObserver) : base(project, changeObserver, logging)
        {
            _validationService = validationService;
            _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
            _freqConvDataFactory = freqConvDataFactory;
            // The observer is passed to the base constructor and also kept, because every strategy
            // built below needs it for its own change registrations.
            _changeObserver = changeObserver;
            _globalization = globalization;
            _configInputBuilderFactory = configInputBuilderFactory;
            _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
        }

        /// <summary>
        /// Each call builds a new strategy bound to the given axis, which may be null. The single
        /// validation service held by this broker is shared by every state machine it creates.
        /// Logger is supplied by the base class.
        /// </summary>
        protected override IBrokerStateMachine CreateVSController(IAxis? axis)
        {
            ValidateFreqConvBrokerStrategy brokerStrategy = new(_changeObserver, axis, _globalization, _motorData4ConverterDimensioningFactory, _freqConvDataFactory, _configInputBuilderFactory, _dimensioningSpecificationsFactory);
            return new BrokerStateMachine<IServiceBase<ValidateFreqConvInput, ValidateFreqConvResult>, ValidateFreqConvInput, ValidateFreqConvResult>(_validationService, brokerStrategy, Logger);
        }
    }
}
