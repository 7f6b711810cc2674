#region

using System;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using IOrderNumbers = Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers;

#endregion

namespace Desktop.Motor.UI.Backend
{
    /// <summary>
    ///     Provides the service input for start configuration. The service is called by ResetOptions only.
    /// </summary>
    public class ResetOptionsControllerStrategy : IResetOptionsControllerStrategy,
        IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
    {
        /// <summary>
        ///     The motor.
        /// </summary>
        protected readonly IMotor _motor;

        private IOrderNumbers _orderNumbers;

        /// <summary>
        ///     The axis.
        /// </summary>
        protected readonly IAxis _axis;

        private readonly CultureInfo _culture;
        /// <summary>
        ///     The state.
        /// </summary>

        private SearchServiceState _state;
        private StartConfigurationResult _result;

        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        /// <summary>
        /// Occurs when input changed.
        /// </summary>
        public event EventHandler InputChanged;

        /// <summary>
        /// Occurs when result changed.
        /// </summary>
        public event EventHandler ResultChanged;

        /// <summary>
        /// Occurs when state changed.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        ///     Shall store the state of the search service.
        /// </summary>
        public SearchServiceState State
        {
            get
            {
                return _state;
            }

            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Shall store the result of the search service.
        /// </summary>
        public StartConfigurationResult Result
        {
            get
            {
                return _result;
            }

            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Initializes a new instance of the ResetOptionsControllerStrategy class.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="configInputBuilderFactory"> for creating the ConfigInputBuilder </param>
        /// <param name="culture">culture</param>
        public ResetOptionsControllerStrategy(IAxis axis, IConfigInputBuilderFactory configInputBuilderFactory,
            CultureInfo culture)
        {
            _axis = axis;
            _culture = culture;
            _motor = _axis?.GetMotor();
            _configInputBuilderFactory = configInputBuilderFactory;

        }

        /// <summary>
        ///     Returns a filled in input class for the service call.
        /// </summary>
        /// <returns>A filled in input class for the service call.</returns>
        public StartConfigurationInput GetInputData()
        {
            // Input stays null until ResetOptions has run once, so the service cannot be started
            // before a reset is requested.
            if (_orderNumbers == null)
            {
                return null;
            }

            var productType = DetailedConfigurationProductType.Undefined;

            if (_axis != null)
            {
                // The gearbox portfolio of the axis decides which builder is used; without an axis
                // the product type stays Empty.
                productType = GetDetailedMotorProductType(_axis.GetPortfolioSettings().GetGearBoxForPortfolio());
            }

            // Only Motor and GearedMotor get a builder; Empty and GearedLinearMotor fall through
            // to a null builder, which is still passed to the input.
            IConfigInputBuilder configInputBuilder = productType switch
            {
                DetailedConfigurationProductType.NonGearedMotor => _configInputBuilderFactory
                    .CreateForMotor(_axis.Id, null, _culture),
                DetailedConfigurationProductType.GearedMotor => _configInputBuilderFactory
                    .CreateForGearedMotor(_axis.Id, null, _culture),
                _ => null
            };

            return new StartConfigurationInput(configInputBuilder, ConfigurationUseCase.Other);
        }

        private static DetailedConfigurationProductType GetDetailedMotorProductType(
            GearboxPortfolio gearboxPortfolio)
        {
            var productType = DetailedConfigurationProductType.Undefined;
            // The checks run in this order and the first true flag wins, so a portfolio with
            // several flags set resolves to the earliest match.
            if (gearboxPortfolio.MotorTypeIsNonGearedMotor)
            {
                productType = DetailedConfigurationProductType.NonGearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsStandardDirectGearBoxMotor)
            {
                productType = DetailedConfigurationProductType.GearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotor)
            {
                productType = DetailedConfigurationProductType.GearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsAdapterGearBoxMotor)
            {
                productType = DetailedConfigurationProductType.MotorForAdapterGearedMotor;
            }

            return productType;
        }

        /// <summary>
        ///     Shall return the validation state of the input data.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            // Inputs count as valid only after ResetOptions has set the order numbers.
            if (_orderNumbers == null)
            {
                return ValidationState.NotValid;
            }

            return ValidationState.Valid;
        }

        /// <summary>
        ///     Shall register for change notifications from the axis.
        /// </summary>
        public void RegisterForEvents()
        {
        }

        /// <summary>
        ///     Called by the search service to set the progress.
        /// </summary>
        /// <param name="progress"> </param>
        public void SetSearchServiceProgress(int progress)
        {
        }

        /// <summary>
        ///     Called by the search service to set the result.
        /// </summary>
        /// <param name="result"> </param>
        public void SetSearchServiceResult(StartConfigurationResult result)
        {
            // Result is stored and ResultChanged fires even for a null result, before the checks
            // below decide whether anything is saved.
            Result = result;

            // Saving needs both a motor read at construction and a non-null result; otherwise only
            // the Result property changes.
            if (_motor == null || result == null)
            {
                return;
            }

            SaveConfigurationResults();
        }

        /// <summary>
        ///     Saves the configuration results.
        /// </summary>
        protected virtual void SaveConfigurationResults()
        {
            // The base type is rebuilt from the currently selected motor data, so only the options
            // from the new configuration change on the axis.
            var baseTypeInformation = new Shared.Motor.DomainModel.MotorBasetypeInformation(
                _motor.GetSelectedBaseTypeDataId(),
                _motor.GetSelectedBaseTypeOrderNumber(),
                _motor.GetSelectedBaseTypeProductFamily(),
                _motor.GetInverterMountingOfProduct(),
                null, null);

            // Current load factors are passed back unchanged, so resetting options never alters
            // the simple selection factors.
            _axis.SetMotorWithOptions(baseTypeInformation, _motor.GetLoadFactorsForSimpleSelection(), Result.Configuration);
        }

        /// <summary>
        /// Sets the search service state.
        /// </summary>
        /// <param name="state">The state.</param>
        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        /// <summary>
        ///     Shall unregister from change notifications from the axis.
        /// </summary>
        public void UnregisterFromEvents()
        {
        }

        /// <summary>
        ///     Resets all options.
        /// </summary>
        public void ResetOptions()
        {
            // Order numbers with all parts null mark that a reset was requested; GetInputData and
            // GetStateOfInputs only test them for null.
            _orderNumbers = new OrderNumbers(null, null, null);
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
