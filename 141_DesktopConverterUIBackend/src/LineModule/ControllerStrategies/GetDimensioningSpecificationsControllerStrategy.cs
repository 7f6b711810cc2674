/*
 * Supplies the dimensioning-specification input for a line module to a search controller and
 * passes state and result back through events. The input combines the line module's number of
 * parallel connections with the line module type and motor module constructions, taken from DC
 * link data that a factory builds. RegisterForEvents listens for latest-power-consumption changes
 * on the line module and then has a helper register the DC link events for this instance. Notify
 * turns every incoming notification into InputChanged.
 */
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Converter.ApplicationServices.LineModule.SS_GetDimensioningSpecifications;
using Shared.Converter.DomainServices.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Helpers;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using System;
using System.Collections.Generic;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies
{
	public class GetDimensioningSpecificationsControllerStrategy
		: IControllerStrategy<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult>,
			IChangeNotifiable
	{
		#region Private fields

		private readonly IChangeObserver _changeObserver;

		private readonly IDCLink _dcLink;

		private readonly ILineModule _lineModule;
		private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;

		private readonly DcLinkEventRegistrationHelper _dcLinkEventRegistrationHelper;

		private SearchServiceState _state;
		private GetDimensioningSpecificationsResult _result;

		#endregion

		#region Constructor

		public GetDimensioningSpecificationsControllerStrategy(
			IChangeObserver changeObserver,
			IDCLink dcLink,
			ILineModule lineModule,
			IDCLinkForLineModuleFactory dcLinkForLineModuleFactory)
		{
			_changeObserver = changeObserver;
			_dcLink = dcLink;
			_lineModule = lineModule;
			_dcLinkForLineModuleFactory = dcLinkForLineModuleFactory;

			// The helper is built here with the same observer, DC link and this instance, so the
			// DC link registrations it makes belong to this strategy.
			_dcLinkEventRegistrationHelper = new DcLinkEventRegistrationHelper(changeObserver, _dcLink, this);
		}

		#endregion

		#region Events

		public event EventHandler StateChanged;

		public event EventHandler ResultChanged;

		public event EventHandler InputChanged;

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

		public GetDimensioningSpecificationsResult Result
		{
			get => _result;
			private set
			{
				_result = value;
				ResultChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Notification

		public void RegisterForEvents()
		{
			// A new set holding only the latest-power-consumption code is built on each call, so
			// no set is shared between registrations.
			_changeObserver.Register(this, _lineModule.Id, new HashSet<int> { (int)LineModuleNotifications.LineModule_LatestPowerConsumptionChanged });
			// The DC link events are registered after the line module's own notification.
			_dcLinkEventRegistrationHelper.RegisterForRelevantDcLinkEvents();
		}

		public void UnregisterFromEvents()
		{
			// UnRegisterAll removes from the change observer every registration held by this
			// instance.
			_changeObserver.UnRegisterAll(this);
		}

		#endregion

		#region Public methods

		public GetDimensioningSpecificationsInput GetInputData()
		{
			var numberOfParallelLineModules = _lineModule.GetNumberOfParallelConnections();

			// The null-conditional short-circuits the call, so _dcLink.Id is read only when a
			// factory is present. For example, with a null factory, dcLinkDataInput is null, Type
			// falls back to its default and MotorModuleConstructions is null.
			var dcLinkDataInput = _dcLinkForLineModuleFactory?.GetDcLinkDataInput(_dcLink.Id);
			var type = dcLinkDataInput?.DimSpecProvider?.LineModuleType ?? default;
			var motorModuleConstructions = dcLinkDataInput?.MotorModuleConstructions;

			return new GetDimensioningSpecificationsInput
			{
				NumberOfParallelLineModules = numberOfParallelLineModules,
				Type = type,
				MotorModuleConstructions = motorModuleConstructions,
			};
		}

		public ValidationState GetStateOfInputs()
		{
			return ValidationState.Valid; // LineModule requires no input checks.
		}

		public void SetSearchServiceState(SearchServiceState state)
		{
			State = state;
		}

		#endregion

		#region Search Service Controller Methods

		/// <summary>
		/// Progress is not shown by this strategy, so the value is discarded.
		/// </summary>
		public void SetSearchServiceProgress(int progress)
		{
			// Nothing to do for this strategy
		}

		public void SetSearchServiceResult(GetDimensioningSpecificationsResult result)
		{
			Result = result;
		}

		#endregion

		#region IChangeNotifiable Methods

		/// <summary>
		/// The set is ignored: a line-module change and a DC link change both raise the same
		/// InputChanged.
		/// </summary>
		public void Notify(IReadOnlySet<OccurredNotifications> notifications)
		{
			InputChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion
	}
}
