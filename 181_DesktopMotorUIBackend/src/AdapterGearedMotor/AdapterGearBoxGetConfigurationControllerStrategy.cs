/*
 * Builds the input for a configuration search and relays that search's state and result back as
 * events. OnRelevantInputChanged stores a three-state choice and a drive-train flag, then raises
 * InputChanged. GetInputData turns that choice into either a motor configuration builder, which
 * carries the drive-train flag, or an adapter-gearbox configuration builder. GetStateOfInputs
 * reports Pending until a motor was present at construction and a choice has been made.
 * SetSearchServiceState and SetSearchServiceResult store what they are given and raise
 * StateChanged and ResultChanged.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor
{
    public class AdapterGearBoxGetConfigurationControllerStrategy
        : IControllerStrategy<GetConfigurationInput, GetConfigurationResult>
    {
        private readonly IAxis _axis;
        private readonly CultureInfo _culture;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IMotor _motor;
        private GetConfigurationResult _result;
        private SearchServiceState _state;
        /// <summary>
        /// Null means no choice has been made yet, and GetStateOfInputs reports Pending for it.
        /// GetInputData reads null the same as false.
        /// </summary>
        private bool? _getGearBoxConfiguration;
        private bool _isDriveTrain;

        public AdapterGearBoxGetConfigurationControllerStrategy(
            IAxis axis,
            CultureInfo culture,
            IConfigInputBuilderFactory configInputBuilderFactory
        )
        {
            _axis = axis;
            _culture = culture;
            _configInputBuilderFactory = configInputBuilderFactory;

            // The motor is read once here and never refreshed, so GetStateOfInputs depends on
            // whether the axis had a motor when this object was built. A null axis leaves it null.
            _motor = _axis?.GetMotor();
        }

        public GetConfigurationResult Result
        {
            get => _result;
            // Raises ResultChanged on every assignment, even when the value is unchanged.
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public SearchServiceState State
        {
            get => _state;
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler StateChanged;

        public event EventHandler ResultChanged;

        public event EventHandler InputChanged;

        public void RegisterForEvents()
        {
            //Not Needed
        }

        public void UnregisterFromEvents()
        {
            //Not Needed
        }

        public GetConfigurationInput GetInputData()
        {
            // Null or false selects NonGearedMotor and true selects GearBoxForAdapterGearedMotor.
            // For example, after OnRelevantInputChanged(..., true) this yields the gearbox type.
            DetailedConfigurationProductType useDetailedAnswers =
                _getGearBoxConfiguration.GetValueOrDefault()
                    ? DetailedConfigurationProductType.GearBoxForAdapterGearedMotor
                    : DetailedConfigurationProductType.NonGearedMotor;

            // Only the motor branch gets a drive-train input. The gearbox branch passes a null
            // list instead.
            ConfigInput4DriveTrainFlag driveTrainConfigInput = null;

            if (useDetailedAnswers == DetailedConfigurationProductType.NonGearedMotor)
            {
                driveTrainConfigInput = new ConfigInput4DriveTrainFlag(_isDriveTrain);
            }

            IConfigInputBuilder configInputBuilder = useDetailedAnswers switch
            {
                DetailedConfigurationProductType.NonGearedMotor => _configInputBuilderFactory.CreateForMotor(
                    _axis.Id,
                    new List<IConfigInputFromController>() { driveTrainConfigInput },
                    _culture
                ),
                DetailedConfigurationProductType.GearBoxForAdapterGearedMotor =>
                    _configInputBuilderFactory.CreateForAdapterGearbox(
                        _axis.Id,
                        null,
                        _culture
                    ),
                _ => throw new ArgumentOutOfRangeException()
            };

            // The builder is wrapped with the Other use case whichever branch was taken.
            return new GetConfigurationInput(
                configInputBuilder,
                ConfigurationUseCase.Other
            );
        }

        public ValidationState GetStateOfInputs()
        {
            // Both a motor and an explicit choice, true or false, are needed before the inputs
            // count as Valid.
            return _motor == null || !_getGearBoxConfiguration.HasValue
                ? ValidationState.Pending
                : ValidationState.Valid;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public void SetSearchServiceProgress(int progress)
        {
            //Not Needed
        }

        public void SetSearchServiceResult(GetConfigurationResult result)
        {
            Result = result;
        }

        public void OnRelevantInputChanged(
            object sender,
            EventArgs e,
            bool? getGearBoxConfig,
            bool isDriveTrain = false
        )
        {
            // Both values are stored before InputChanged is raised, so a listener that calls
            // GetInputData straight away sees the new choice. The sender and e arguments are not
            // read.
            _getGearBoxConfiguration = getGearBoxConfig;
            _isDriveTrain = isDriveTrain;
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
