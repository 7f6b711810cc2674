/*
 * Creates one motor module validation state machine per axis, each pairing a
 * ValidateMotorModuleBrokerStrategy for that axis with the shared validation service and logger.
 * Project, observer and logging go to BrokerBaseNewGeneration. The broker keeps its own references
 * to the observer and factories only to pass them on to strategies.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.Infrastructure.Broker.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.VS_ValidateMotorModule;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;

namespace Desktop.Converter.Infrastructure.Broker.MotorModule.ValidateMotorModule
{
    /// <summary>
    /// Broker to Compute a MotorModule
    /// </summary>
    public class ValidateMotorModuleBroker :
        BrokerBaseNewGeneration,
        IValidateConverterBroker
    {
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Typed by the generic service interface rather than a dedicated one, so the state machine
        /// below is parameterized with that same interface.
        /// </summary>
        private readonly IServiceBase<ValidateMotorModuleInput, ValidateMotorModuleResult> _validationService;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IMotorModuleInputFactory _motorModuleInputFactory;

        public ValidateMotorModuleBroker(
            IServiceBase<ValidateMotorModuleInput, ValidateMotorModuleResult> validationService,
            IProject project,
            Siemens.Sizer.Logging.Interfaces.ISizerLogging logging,
            IChangeObserver changeObserver,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IMotorModuleInputFactory motorModuleInputFactory)
            : base(project, changeObserver, logging)
        {
            // The observer is stored here as well as handed to the base constructor, because
            // CreateVSController needs it for each strategy.
            _validationService = validationService;
            _changeObserver = changeObserver;
            _configInputBuilderFactory = configInputBuilderFactory;
            _motorModuleInputFactory = motorModuleInputFactory;
        }

        /// <summary>
        /// Each call builds a strategy bound to the given axis; the config builder and motor module
        /// input factories are shared by all strategies.
        /// </summary>
        protected override IBrokerStateMachine CreateVSController(IAxis axis)
        {
            var strategy =
                new ValidateMotorModuleBrokerStrategy(_changeObserver, axis, _configInputBuilderFactory, _motorModuleInputFactory);
            return new BrokerStateMachine<IServiceBase<ValidateMotorModuleInput, ValidateMotorModuleResult>, ValidateMotorModuleInput, ValidateMotorModuleResult>(
                _validationService, strategy, Logger);
        }
    }
}
