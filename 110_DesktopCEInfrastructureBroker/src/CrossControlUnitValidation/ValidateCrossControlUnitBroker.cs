/*
 * Connects a cross-control-unit validation service to the open project through one broker state
 * machine. The constructor only stores its dependencies. Initialize builds a strategy from the
 * project, the change observer and the three factories, then hands it, the service and the logger
 * to a new state machine and initializes that machine. Clear deinitializes the machine and drops
 * it, so Initialize must run again before the broker does any work. UnRegisterWhenProjectClosing
 * forwards to the machine only while one exists.
 */
using Desktop.CE.Infrastructure.Broker.ValidationBroker;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.CE.ApplicationServices.VS_CrossControlUnitValidation;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.Infrastructure.Broker.CrossControlUnitValidation
{
	public sealed class ValidateCrossControlUnitBroker : IValidateCrossControlUnitBroker, IBrokerBaseNewGeneration
	{
		private readonly IServiceBase<CrossControlUnitValidationInput, CrossControlUnitValidationResult> _validationService;

		private readonly IReadOnlyProject _project;

		private readonly IChangeObserver _changeObserver;

		private readonly IExtendedAxisPropertyContainerFactory _axisPropertiesFactory;

		private readonly IExtendedLineModulePropertyContainerFactory _lineModulePropertiesFactory;

		private readonly ICpuValidationDataFactory _cpuValidationDataFactory;

		private readonly Siemens.Sizer.Logging.Interfaces.ISizerLogger _logger;

		/// <summary>
		/// Null before Initialize and again after Clear; the null-conditional calls below turn
		/// Clear and UnRegisterWhenProjectClosing into no-ops in that state.
		/// </summary>
		private IBrokerStateMachine? _stateMachine;

		public ValidateCrossControlUnitBroker(IServiceBase<CrossControlUnitValidationInput, CrossControlUnitValidationResult> validationService,
			Siemens.Sizer.Logging.Interfaces.ISizerLogging logging, IReadOnlyProject project, IChangeObserver changeObserver,
			IExtendedAxisPropertyContainerFactory axisPropertiesFactory, IExtendedLineModulePropertyContainerFactory lineModulePropertiesFactory,
			ICpuValidationDataFactory cpuValidationDataFactory)
		{
            _validationService = validationService;
            _project = project;
            _changeObserver = changeObserver;
            _axisPropertiesFactory = axisPropertiesFactory;
            _lineModulePropertiesFactory = lineModulePropertiesFactory;
            _cpuValidationDataFactory = cpuValidationDataFactory;
            // A null logging argument leaves _logger null, and that null is passed on to the state
            // machine in Initialize.
            _logger = logging?.GetLogger("Broker");
        }

		public void Initialize()
		{
			var brokerStrategy = new ValidateCrossControlUnitBrokerStrategy(_project, _changeObserver, _axisPropertiesFactory, _lineModulePropertiesFactory, _cpuValidationDataFactory);
			// Each call builds a fresh strategy and machine and overwrites the reference held in
			// _stateMachine.
			_stateMachine = new BrokerStateMachine<IServiceBase<CrossControlUnitValidationInput, CrossControlUnitValidationResult>,
				CrossControlUnitValidationInput, CrossControlUnitValidationResult>(_validationService, brokerStrategy, _logger);
			_stateMachine.Initialize();
        }

		public void Clear()
		{
			_stateMachine?.Deinitialize();
			// Dropping the reference makes a second Clear, or a later
			// UnRegisterWhenProjectClosing, do nothing until Initialize runs again.
			_stateMachine = null;
		}

		public void UnRegisterWhenProjectClosing()
		{
			_stateMachine?.UnRegisterWhenProjectClosing();
        }
    }
}
