/*
 * Collects the 24 V consumers of one line module, meaning the module itself plus its active
 * interface modules, as input for a consumer search, and reports the search's state and result
 * through events. The constructor finds the DC link that holds the device id and then looks up the
 * line module inside it. A separate event manager, bound to the same id and observer, watches for
 * relevant changes. This strategy forwards the manager's InputChanged to its own subscribers.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleConsumers;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.DomainModel.Common;
using System;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Linq;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies
{
	public sealed class LineModuleConsumptionPropertiesControllerStrategy
		: ILineModuleConsumptionPropertiesControllerStrategy
	{
		#region Private fields

		private readonly IReadOnlyLineModule _lineModuleAdapter;
		private readonly ISizerGlobalization _sizerGlobalization;

		private readonly ILineModule24VAdapter _lineModule24VAdapter;
		private readonly LineModule24VConsumersEventManager _eventManager;
		private readonly IDCLink _dcLink;

		private SearchServiceState _state;
		private GetLineModuleConsumersResult _result;

		#endregion

		#region Public properties

		public SearchServiceState State
		{
			get => _state;
			private set
			{
				_state = value;
				StateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public GetLineModuleConsumersResult Result
		{
			get => _result;
			private set
			{
				_result = value;
				ResultChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Constructor

		public LineModuleConsumptionPropertiesControllerStrategy(IChangeObserver changeObserver, string deviceId,
			IProject project, ISizerGlobalization sizerGlobalization,
			ILineModule24VAdapter lineModule24VAdapter)
		{
			// Only the project is checked: a null project throws before any lookup, while the
			// other arguments are stored unchecked.
			ArgumentNullException.ThrowIfNull(project);

			// The same id is used twice: first to find the owning DC link, then to get the line
			// module from that DC link.
			_dcLink = project.GetDCLinkByDevice(deviceId);
			_lineModuleAdapter = _dcLink.GetLineModuleById(deviceId);

			_sizerGlobalization = sizerGlobalization;

			_lineModule24VAdapter = lineModule24VAdapter;

			// The manager gets the raw device id and the change observer; it is created here but
			// starts listening only in RegisterForEvents.
			_eventManager = new LineModule24VConsumersEventManager(deviceId, changeObserver);
		}

		#endregion

		#region Public methods

		public GetLineModuleConsumersInput GetInputData()
		{
			// The interface-module sequence comes from Select, which runs lazily, so the texts are
			// translated when the input is enumerated. Each interface module keeps its own Id and
			// order number but gets the same name: the translated template formatted with the
			// translated full-name text.
			return new GetLineModuleConsumersInput
			{
				LineModule = new Converter24VConsumer
				{
					Id = _lineModuleAdapter.Id,
					Name = _lineModuleAdapter.Name,
					OrderNumber = _lineModuleAdapter.GetSelectedBaseTypeOrderNumber()
				},
				ActiveInterfaceModules = _lineModule24VAdapter.GetActiveInterfaceModules(_lineModuleAdapter.Id)
					.Select(x =>
						new Converter24VConsumer
						{
							Id = x.Id,
							OrderNumber = x.OrderNumber,
							Name = string.Format(_sizerGlobalization.GetTranslatedText("Sizer_ID_With_Integrated_Vsm", true),
								_sizerGlobalization.GetTranslatedText("Sizer_ID_AIM_Full_Name", true))
						}),
				NumberOfParallelConnections = _lineModuleAdapter.GetNumberOfParallelConnections()
			};
		}

		public ValidationState GetStateOfInputs()
		{
			// No input checks are made, so the search is never blocked here.
			return ValidationState.Valid;
		}

		public void RegisterForEvents()
		{
			// The handler is attached before Register, so the manager already has a subscriber by
			// the time it starts listening.
			_eventManager.InputChanged += OnRelevantInputChanged;
			_eventManager.Register();
		}

		public void UnregisterFromEvents()
		{
			// The handler and the registration are removed in the reverse of their setup order.
			// Calling RegisterForEvents twice without this call would attach the handler twice,
			// because += adds a duplicate delegate.
			_eventManager.InputChanged -= OnRelevantInputChanged;
			_eventManager.Unregister();
		}

		public void SetSearchServiceProgress(int progress)
		{
			// nothing to do here
		}

		public void SetSearchServiceResult(GetLineModuleConsumersResult result)
		{
			Result = result;
		}

		public void SetSearchServiceState(SearchServiceState state)
		{
			State = state;
		}

		#endregion

		#region Notification

		public event EventHandler ResultChanged;

		public event EventHandler StateChanged;

		public event EventHandler InputChanged;

		private void OnRelevantInputChanged(object sender, EventArgs e)
		{
			// Subscribers get the sender and arguments the manager passed, not this strategy.
			InputChanged?.Invoke(sender, e);
		}

		#endregion
	}
}
