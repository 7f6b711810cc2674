/*
 * Acts as the line-module side of a configuration search. The controller reads the input from
 * GetInputData and pushes state and result back through SetSearchServiceState and
 * SetSearchServiceResult, which raise StateChanged and ResultChanged. RegisterForEvents subscribes
 * this instance to two change notifications for the line module's id. Any notification that
 * arrives raises InputChanged so the controller can fetch fresh input. UnregisterFromEvents drops
 * all of those registrations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies
{
	public class GetConfigurationLineModuleControllerStrategy : IGetConfigurationControllerStrategy, IChangeNotifiable
	{
		private readonly IChangeObserver _changeObserver;
		private readonly CultureInfo _culture;
		private readonly ILineModule _lineModule;
		private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;
		private GetConfigurationResult _result;
		private SearchServiceState _state;

		public event EventHandler StateChanged;

		public event EventHandler ResultChanged;

		public event EventHandler InputChanged;

		public SearchServiceState State
		{
			get
			{
				return _state;
			}
			private set
			{
				// The field is stored before the event fires, so handlers that read State inside
				// StateChanged see the new value.
				_state = value;
				StateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public GetConfigurationResult Result
		{
			get
			{
				return _result;
			}
			private set
			{
				// The order matters for the same reason as in State: ResultChanged handlers that
				// read Result get the value just set.
				_result = value;
				ResultChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		#region Notification

		/// <summary>
		/// The codes are stored as ints because Register takes an int set; only
		/// selected-configuration and modified changes are of interest here.
		/// </summary>
		private readonly HashSet<int> _converterNotifications = new()
		{
			(int)LineModuleNotifications.LineModule_SelectedConfigurationChanged,
			(int)LineModuleNotifications.LineModule_ModifiedChanged
		};

		public GetConfigurationLineModuleControllerStrategy(IChangeObserver changeObserver,
			ILineModule lineModule,
			ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
			CultureInfo cultureInfo)
		{
			_changeObserver = changeObserver;
			_lineModule = lineModule;
			_lineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
			_culture = cultureInfo;
		}

		public void RegisterForEvents()
		{
			// With no line module, nothing is registered, so notifications from the observer never
			// reach this instance.
			if (_lineModule == null)
				return;
			_changeObserver.Register(this, _lineModule.Id, _converterNotifications);
		}

		public void UnregisterFromEvents()
		{
			// This removes every registration held by this instance, whatever id it was made for.
			_changeObserver.UnRegisterAll(this);
		}

		#endregion

		public GetConfigurationInput GetInputData()
		{
			// Each call builds a new input from the line module id and the culture, passing null
			// as the builder's second argument, with the use case fixed to Other.
			return new GetConfigurationInput(
				_lineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(_lineModule.Id,
					null,
					_culture),
				Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.ConfigurationUseCase
					.Other);
		}

		public ValidationState GetStateOfInputs()
		{
			return ValidationState.Valid; // LineModule requires no input checks.
		}

		#region Search Service Controller Methods

		public void SetSearchServiceState(SearchServiceState state)
		{
			State = state;
		}

		public void SetSearchServiceProgress(int progress)
		{
			// nothing to do for this strategy
		}

		public void SetSearchServiceResult(GetConfigurationResult result)
		{
			Result = result;
		}

		#endregion

		public bool IsBaseTypeAvailable()
		{
			// If the line module is null, the null-conditional yields null and the method returns
			// false. It also returns false when no base-type order number is selected.
			return _lineModule?.GetSelectedBaseTypeOrderNumber() != null;
		}

		#region IChangeNotifiable Methods

		/// <summary>
		/// The contents of the set are ignored: either registered notification raises the same
		/// InputChanged.
		/// </summary>
		public void Notify(IReadOnlySet<OccurredNotifications> notifications)
		{
			InputChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion
	}
}
