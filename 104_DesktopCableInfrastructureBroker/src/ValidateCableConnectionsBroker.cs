/*
 * Wires the cable connection validation service to individual axes. The constructor passes the
 * project, change observer and logging to the base broker and stores every other dependency. For
 * each axis it is given, CreateVSController builds a fresh strategy from the axis, those stored
 * factories and providers, the change observer and the current culture. It then wraps that
 * strategy with the validation service and the base class's logger in a BrokerStateMachine that is
 * typed to the validation input and result.
 */
using Desktop.Common.Infrastructure.Broker;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.VS_ValidateCableConnections;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.Infrastructure.Broker
{
    public class ValidateCableConnectionsBroker : BrokerBaseNewGeneration, IValidateCableConnectionsBroker
    {
        /// <summary>
        /// These get-only properties are set once in the constructor and never replaced. Every
        /// strategy this broker creates therefore receives the same service, factory and provider
        /// instances.
        /// </summary>
        private IVS_ValidateCableConnections ValidationService { get; }
        /// <summary>
        /// This factory and the two other public ones can be read by outside code, but they are
        /// still only assigned in the constructor.
        /// </summary>
        public ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
        public ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }
        /// <summary>
        /// This is read only inside CreateVSController, which uses it to get the current culture
        /// for each new strategy.
        /// </summary>
        private ISizerGlobalization SizerGlobalization { get; }
        public ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem { get; }

        private IPermissibleCableLengthProviderFactory PermissibleCableLengthProviderFactory { get; }

        private IPermissibleCableLengthProvider4DriveSystemFactory PermissibleCableLengthProviderFactory4DriveSystem { get; }

        private IPermissibleSignalCableLengthProviderFactory PermissibleSignalCableLengthProviderFactory { get; }

        private IMotorDataForPowerCablesFactory MotorDataForPowerCablesFactory { get; }

        private IConverterDataForPowerCablesInterfaceProvider ConverterDataForPowerCablesInterfaceProvider { get; }

        private IEncoderEvaluationInterfaceProvider EncoderEvaluationInterfaceProvider { get; }

        /// <summary>
        /// The project, change observer and logging go straight to the base class, and everything
        /// else is stored unchanged. The constructor does no checks or other work, and it never
        /// reads SizerGlobalization, so assigning it last has no effect on the order of
        /// construction.
        /// </summary>
        public ValidateCableConnectionsBroker(IVS_ValidateCableConnections validationService,
                                              IProject project,
                                              ISelectedMotorInfoFactory selectedMotorInfoFactory,
                                              ISelectedConverterInfoFactory selectedConverterInfoFactory,
                                              ISelectedConverterInfoFactory4DriveSystem selectedConverterInfoFactory4DriveSystem,
                                              IPermissibleCableLengthProviderFactory permissibleCableLengthProviderFactory,
                                              IPermissibleCableLengthProvider4DriveSystemFactory permissibleCableLengthProviderFactory4DriveSystem,
                                              ISizerGlobalization globalization,
                                              IPermissibleSignalCableLengthProviderFactory permissibleSignalCableLengthProviderFactory,
                                              IMotorDataForPowerCablesFactory motorDataForPowerCablesFactory,
                                              IConverterDataForPowerCablesInterfaceProvider converterDataForPowerCablesInterfaceProvider,
                                              IEncoderEvaluationInterfaceProvider encoderEvaluationInterfaceProvider,
                                              Common.Infrastructure.Commons.Observer.IChangeObserver changeObserver,
                                              ISizerLogging logging) : 
            base(project, changeObserver, logging)
        {
            ValidationService = validationService;
            SelectedMotorInfoFactory = selectedMotorInfoFactory;
            SelectedConverterInfoFactory = selectedConverterInfoFactory;
            SelectedConverterInfoFactory4DriveSystem = selectedConverterInfoFactory4DriveSystem;
            PermissibleCableLengthProviderFactory = permissibleCableLengthProviderFactory;
            PermissibleCableLengthProviderFactory4DriveSystem = permissibleCableLengthProviderFactory4DriveSystem;
            PermissibleSignalCableLengthProviderFactory = permissibleSignalCableLengthProviderFactory;
            MotorDataForPowerCablesFactory = motorDataForPowerCablesFactory;
            ConverterDataForPowerCablesInterfaceProvider = converterDataForPowerCablesInterfaceProvider;
            EncoderEvaluationInterfaceProvider = encoderEvaluationInterfaceProvider;
            SizerGlobalization = globalization;
        }

        /// <summary>
        /// Each call builds a new strategy and a new state machine for the given axis. Nothing is
        /// cached here, so two calls for the same axis give two independent machines, each sharing
        /// the broker's dependencies.
        /// </summary>
        protected override IBrokerStateMachine CreateVSController(IAxis axis)
        {
            // GetCurrentCulture is called at this point, so the strategy receives the culture that
            // is current when the controller is created. A later culture change does not reach a
            // strategy that has already been built. ChangeObserver is the instance the base class
            // received in the constructor.
            var strategy = new ValidateCableConnectionsBrokerStrategy(axis,
                                                                       SelectedMotorInfoFactory,
                                                                       SelectedConverterInfoFactory,
                                                                       SelectedConverterInfoFactory4DriveSystem,
                                                                       PermissibleCableLengthProviderFactory,
                                                                       PermissibleCableLengthProviderFactory4DriveSystem,
                                                                       PermissibleSignalCableLengthProviderFactory,
                                                                       MotorDataForPowerCablesFactory,
                                                                       ConverterDataForPowerCablesInterfaceProvider,
                                                                       EncoderEvaluationInterfaceProvider,
                                                                       ChangeObserver, SizerGlobalization.GetCurrentCulture());

            // The generic arguments bind the state machine to the service interface and its input
            // and result types. If the service contract changes, all three must change together.
            // Logger comes from the base class, not from this class.
            return new BrokerStateMachine<IVS_ValidateCableConnections,
                                               ValidateCableConnectionsInput,
                                               ValidateCableConnectionsResult>(ValidationService, strategy, Logger);
        }
    }
}
