/*
 * Builds the start-configuration input for an axis, either for an adapter gearbox or for a
 * non-geared motor, and passes search-service state and results on as events. A caller first feeds
 * inputs through OnRelevantInputChanged, which stores the gearbox choice and drive-train flag and
 * raises InputChanged. GetStateOfInputs reports Waiting until a non-null gearbox choice is stored.
 * GetInputData then turns the stored values into a StartConfigurationInput. The service reports
 * back through SetSearchServiceState and SetSearchServiceResult, which raise StateChanged and
 * ResultChanged.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;
using System.Globalization;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor
{
	public class AdapterGearBoxResetConfigurationControllerStrategy : IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
	{
		private readonly IAxis _axis;
		private readonly CultureInfo _culture;
		private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
		private readonly IMotor _motor;

		private StartConfigurationResult _result;

		public event EventHandler StateChanged;
		public event EventHandler ResultChanged;
		public event EventHandler InputChanged;

		public StartConfigurationResult Result
		{
			get => _result;
			// There is no equality check, so ResultChanged fires on every assignment, including a
			// repeat of the same result.
			private set
			{
				_result = value;
				ResultChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		private SearchServiceState _state;

		public SearchServiceState State
		{
			get { return _state; }
			private set
			{
				_state = value;
				StateChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Null means no choice has been made yet. GetStateOfInputs reports this as Waiting, while
		/// GetInputData treats it as false.
		/// </summary>
		private bool? _getGearBoxConfiguration;
		private bool _isDriveTrain;

		public AdapterGearBoxResetConfigurationControllerStrategy(IAxis axis, CultureInfo culture, IConfigInputBuilderFactory configInputBuilderFactory)
		{
			_axis = axis;
			_culture = culture;
			// If no axis is passed, _motor stays null.
			_motor = _axis?.GetMotor();
			_configInputBuilderFactory = configInputBuilderFactory;
		}

		public void RegisterForEvents() {}

		public void UnregisterFromEvents() {}


		public StartConfigurationInput GetInputData()
		{
			// null or false gives NonGearedMotor, and true gives GearBoxForAdapterGearedMotor.
			// These are the only two values the switch below can receive.
			DetailedConfigurationProductType productType = _getGearBoxConfiguration.GetValueOrDefault(false)
				? DetailedConfigurationProductType.GearBoxForAdapterGearedMotor
				: DetailedConfigurationProductType.NonGearedMotor;

			Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.ConfigInput4DriveTrainFlag? configInput4DriveTrainFlag = null;

			// Only the motor path carries the drive-train flag. The gearbox builder is created
			// with no controller inputs.
			if (productType == DetailedConfigurationProductType.NonGearedMotor)
			{
				configInput4DriveTrainFlag = new Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.ConfigInput4DriveTrainFlag(_isDriveTrain);
			}

			IConfigInputBuilder configInputBuilder = productType switch
			{
				DetailedConfigurationProductType.NonGearedMotor => _configInputBuilderFactory.CreateForMotor(_axis.Id, new IConfigInputFromController[] { configInput4DriveTrainFlag }, _culture),
				DetailedConfigurationProductType.GearBoxForAdapterGearedMotor => _configInputBuilderFactory.CreateForAdapterGearbox(_axis.Id, null, _culture),
				_ => throw new ArgumentOutOfRangeException()
			};

			return new StartConfigurationInput(configInputBuilder, ConfigurationUseCase.Other);
		}


		public ValidationState GetStateOfInputs()
		{
			if (_getGearBoxConfiguration == null)
			{
				return ValidationState.Waiting;
			}
			return ValidationState.Valid;
		}


		public void SetSearchServiceState(SearchServiceState state)
		{
			State = state;
		}


		public void SetSearchServiceProgress(int progress) {}


		public void SetSearchServiceResult(StartConfigurationResult result)
		{
			Result = result;
		}


		/// <summary>
		/// Both values are stored before InputChanged is raised, so listeners that call
		/// GetStateOfInputs or GetInputData see the new values. If isDriveTrain is left out, it
		/// resets to false.
		/// </summary>
		public void OnRelevantInputChanged(object sender, EventArgs e, bool? getGearBoxConfig, bool isDriveTrain = false)
		{
			_getGearBoxConfiguration = getGearBoxConfig;
			_isDriveTrain = isDriveTrain;
			InputChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
