/*
 * Runs two configurations for an adapter-geared axis one after the other: a gearbox change
 * configuration, then a motor start configuration. RaiseSelectionChanged starts the gearbox
 * calculation. When the gearbox strategy reports success, the drive-train flag read from its
 * consequences starts the motor calculation. When a motor result arrives, both configurations are
 * saved to the axis motor together with the axis's motor count. States from both strategies are
 * merged into one State property. Initialize attaches handlers and registers for axis
 * notifications, and Deinitialize undoes this. An axis notification refreshes the cached motor
 * that saving writes to.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using ConfigurationConsequenceList = Siemens.Sizer.ConfigurationEngineInterface.ConfigurationConsequenceList;
using IConfiguration = Siemens.Sizer.ConfigurationEngineInterface.IConfiguration;
using IOption = Siemens.Sizer.ConfigurationEngineInterface.IOption;
using IOptionValue = Siemens.Sizer.ConfigurationEngineInterface.IOptionValue;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor
{
	public class AdapterGearedAdapterGearboxChangeConfigurationController : IController, IChangeNotifiable
	{
		public event EventHandler AdapterGearboxConfigurationResultChanged;
		public event EventHandler MotorConfigurationResultChanged;
		public event EventHandler StateChanged;

		private IConfiguration _adapterGearboxConfiguration;

		public IConfiguration AdapterGearboxConfiguration
		{
			get => _adapterGearboxConfiguration;
			set
			{
				// The event is raised only when a different instance is assigned. Re-setting the
				// same configuration object stays silent.
				if (!ReferenceEquals(_adapterGearboxConfiguration,value))
				{
					_adapterGearboxConfiguration = value;
					AdapterGearboxConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		private IConfiguration _motorConfiguration;

		public IConfiguration MotorConfiguration
		{
			get => _motorConfiguration;
			set
			{
				if (ReferenceEquals(_motorConfiguration,value))
				{
					return;
				}
				_motorConfiguration = value;
				MotorConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		private SearchServiceState _state;

		public SearchServiceState State
		{
			get { return _state; }
			set
			{
				// This compares values, so setting the same state twice raises StateChanged only
				// once.
				if (value != _state)
				{
					_state = value;
					StateChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}


		private Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult> AdapterStrategy { get; }

		private Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> MotorStrategy { get; }

		private IAxis Axis { get; }
		private readonly IChangeObserver _changeObserver;
		/// <summary>
		/// This field is set by RegisterForMotorEvents and cleared by UnRegisterFromMotorEvents. It
		/// stays null while the axis has no motor, yet SaveConfigurationResults calls it directly.
		/// </summary>
		private IMotor _motor;

		private ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult> AdapterConfigurationStateMachine { get; }

		private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> MotorConfigurationStateMachine { get; }

		/// <summary>
		/// These are the notification ids registered for the axis. HandleAxisChanges reacts to the
		/// same id.
		/// </summary>
		private readonly HashSet<int> _axisNotifications = new HashSet<int> { 20001 };

		public AdapterGearedAdapterGearboxChangeConfigurationController(
			IAxis axis,
			IChangeObserver changeObserver,
			Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult> adapterStrategy,
			Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> motorStrategy,
			ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult> adapterStateMachine,
			ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> motorStateMachine)
		{
			Axis = axis;
			_changeObserver = changeObserver;
			AdapterStrategy = adapterStrategy;
			MotorStrategy = motorStrategy;
			AdapterConfigurationStateMachine = adapterStateMachine;
			MotorConfigurationStateMachine = motorStateMachine;
		}


		public void Initialize()
		{
			// Handlers are attached before the state machines are initialized, so strategy events
			// raised from that point on are received.
			AdapterStrategy.ResultChanged += OnAdapterContext_ResultChanged;
			MotorStrategy.ResultChanged += OnMotorContext_ResultChanged;

			AdapterStrategy.StateChanged += OnAdapterContext_StateChanged;
			MotorStrategy.StateChanged += OnMotorContext_StateChanged;

			AdapterConfigurationStateMachine.Initialize();
			MotorConfigurationStateMachine.Initialize();

			RegisterForEvents();
		}


		public void Deinitialize()
		{
			// The order reverses Initialize: the state machines stop first, then the handlers are
			// detached, and last the observer registration and cached motor are dropped.
			AdapterConfigurationStateMachine.Deinitialize();
			MotorConfigurationStateMachine.Deinitialize();

			AdapterStrategy.ResultChanged -= OnAdapterContext_ResultChanged;
			MotorStrategy.ResultChanged -= OnMotorContext_ResultChanged;

			AdapterStrategy.StateChanged -= OnAdapterContext_StateChanged;
			MotorStrategy.StateChanged -= OnMotorContext_StateChanged;

			UnRegisterFromEvents();
		}

		public void RaiseSelectionChanged(IOption option, IOptionValue optionValue)
		{
			(AdapterStrategy as AdapterGearboxChangeConfigurationControllerStrategy)?.StartCalc(option, optionValue);
		}


		private void OnAdapterContext_StateChanged(object sender, EventArgs e)
		{
			if (AdapterStrategy == null)
			{
				return;
			}

			// Success is not copied into State. Instead it triggers the motor run, whose states
			// take over. For example, adapter Running makes State Running, while adapter
			// ServiceSucceeded leaves State as is and starts the motor calculation.
			if (AdapterStrategy.State != SearchServiceState.ServiceSucceeded)
			{
				State = AdapterStrategy.State;
			}

			if (AdapterStrategy.State == SearchServiceState.ServiceSucceeded)
			{
				// The drive-train flag comes from the gearbox result's consequence list, and the
				// motor configuration is built from it.
				bool isDriveTrain = CommonConfigurationConsequenceFunctions.GetBoolLimit(AdapterStrategy.Result.Configuration?.ConfigConsequence, ConfigurationConsequenceList.IsDriveTrain);

				(MotorStrategy as MotorStartConfigurationControllerStrategy)?.StartCalc(isDriveTrain);
			}
		}


		private void OnAdapterContext_ResultChanged(object sender, EventArgs e)
		{
			// Null results are ignored, so the last gearbox configuration is kept rather than
			// cleared.
			if (AdapterStrategy?.Result == null)
			{
				return;
			}

			AdapterGearboxConfiguration = AdapterStrategy.Result?.Configuration;
		}


		private void OnMotorContext_StateChanged(object sender, EventArgs e)
		{
			if (MotorStrategy == null)
			{
				return;			
			}

			// ServiceFailed from the motor run is not copied, so State keeps its previous value.
			// Every other motor state overwrites it.
			if (MotorStrategy.State != SearchServiceState.ServiceFailed)
			{
				State = MotorStrategy.State;
			}
		}

		private void OnMotorContext_ResultChanged(object sender, EventArgs e)
		{
			if (MotorStrategy?.Result == null)
			{
				return;
			}

			// Each non-null motor result is saved together with the current gearbox configuration
			// from the adapter run.
			MotorConfiguration = MotorStrategy.Result?.Configuration;
			SaveConfigurationResults();
		}

		private void SaveConfigurationResults()
		{
			// The motor count is read from the axis load-distribution settings at the time of
			// saving.
			int numberOfMotors = Axis.GetLoadDistributionSettings().GetNumberOfMotors();
			_motor.SaveChangedConfiguration4DriveTrain(MotorConfiguration, AdapterGearboxConfiguration, numberOfMotors);
		}

		private void OnMotorCreatedOrRemoved()
		{
			IMotor motor = Axis.GetMotor();
			RegisterForMotorEvents(motor);
		}

		#region change observation

		private void RegisterForEvents()
		{
			// The registration is made for this axis id only. Notify later picks out the container
			// with that id.
			_changeObserver.Register(this, Axis.Id, _axisNotifications);

			IMotor motor = Axis.GetMotor();
			if (motor != null)
			{
				RegisterForMotorEvents(motor);
			}
		}

		private void UnRegisterFromEvents()
		{
			UnRegisterFromMotorEvents();

			// Axis is checked here because the observer registration is keyed by its id.
			if (Axis != null)
			{
				_changeObserver.UnRegister(this, Axis.Id);
			}
		}

		private void RegisterForMotorEvents(IMotor motor)
		{
			// The cached motor is cleared first, so a null motor leaves _motor null rather than
			// keeping the old one.
			UnRegisterFromMotorEvents();
			if (motor != null)
			{
				_motor = motor;
			}
		}

		private void UnRegisterFromMotorEvents()
		{
			_motor = null;
		}

		#endregion change observation

		#region change notification

		public void Notify(IReadOnlySet<OccurredNotifications> notifications)
		{
			// FirstOrDefault yields null when no container matches the axis. HandleAxisChanges
			// returns early in that case.
			HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == Axis.Id));
		}

		private void HandleAxisChanges(OccurredNotifications occurredNotifications)
		{
			if (occurredNotifications == null)
			{
				return;
			}

			// Only notification id 20001 leads to a re-read of the axis motor. Other ids in the
			// container are ignored.
			if (occurredNotifications.GetNotificationIds().Contains(20001))
			{
				OnMotorCreatedOrRemoved();
			}
		}

		#endregion change notification
	}
}
