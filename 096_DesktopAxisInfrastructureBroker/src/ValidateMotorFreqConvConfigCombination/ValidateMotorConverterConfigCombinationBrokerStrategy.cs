/*
 * Connects one axis to the motor/converter-configuration validation. It builds the input from the
 * converter and motor factories, merges the motor and converter validation states into one input
 * state, and writes the result and state back to the axis. It also follows changes through the
 * change observer. At the axis level it watches for a motor being created or removed and for a
 * motor-module/frequency-converter combination being created. At the current motor id and
 * converter id it watches their own notifications. Notify rebuilds the motor or converter
 * subscription when that part may have been replaced, then raises InputChanged. RegisterForEvents
 * must run before GetStateOfInputs can see a converter, because _converter is only set there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.ApplicationServices.VS_ValidateMotorConverterConfigCombination;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Desktop.Axis.Infrastructure.Broker.ValidateMotorFreqConvConfigCombination
{
    /// <summary>
    /// Validation controller for validating motor and frequency converter combination.
    /// </summary>
    public class ValidateMotorConverterConfigCombinationBrokerStrategy : IBrokerStrategy<ValidateMotorConverterConfigCombinationInput, ValidateMotorConverterConfigCombinationResult>, IChangeNotifiable
    {
        private readonly IAxis _axis;
        /// <summary>
        /// Cached so GetStateOfInputs can read the converter's validation state; it stays null
        /// until RegisterConverter finds a converter with a non-blank id.
        /// </summary>
        private Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverter? _converter;
        /// <summary>
        /// Holds the motor id that is currently subscribed, so UnregisterMotor can remove exactly
        /// that registration.
        /// </summary>
        private string? _motorId;
        private string? _converterId;
        private readonly IMotorDataProviderForAxisFactory _motorData4AxisFactory;
        private readonly IConverterForAxisFactory _converterForAxisFactory;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Registered on the axis id; when either arrives, the motor subscription is rebuilt
        /// because the axis may now hold a different motor or none.
        /// </summary>
        private readonly HashSet<int> _motorCreatedOrRemovedNotifications = new()
        {
            SZDomainNotifications.Axis_MotorCreated,
            SZDomainNotifications.Axis_MotorRemoved
        };
        /// <summary>
        /// Registered on the motor id itself; these only lead to InputChanged, with no
        /// re-registration.
        /// </summary>
        private readonly HashSet<int> _motorNotifications = new()
        {
            30008,
            31001
        };
        /// <summary>
        /// Registered on the axis id; when it arrives, the converter subscription is rebuilt.
        /// </summary>
        private readonly HashSet<int> _converterCreatedOrRemovedNotifications = new()
        {
            SZDomainNotifications.Axis_MotorModuleFrequencyConverterCombinationCreated
        };
        /// <summary>
        /// Registered on the converter id; like the motor notifications, this only raises
        /// InputChanged.
        /// </summary>
        private readonly HashSet<int> _converterNotifications = new()
        {
            SZDomainNotifications.Converter_TypeChanged
        };

        /// <summary>
        /// Occurs when any relevant input for the validation has changed.
        /// </summary>
        public event EventHandler InputChanged = default!;

        public ValidateMotorConverterConfigCombinationBrokerStrategy([NotNull] IAxis axis, IMotorDataProviderForAxisFactory motorData4AxisFactory, IConverterForAxisFactory converterForAxisFactory, IChangeObserver changeObserver)
        {
            _axis = axis;
            _motorData4AxisFactory = motorData4AxisFactory;
            _converterForAxisFactory = converterForAxisFactory;
            _changeObserver = changeObserver;
        }

        /// <summary>
        /// Indicates whether calculation is necessary.
        /// </summary>
        public bool IsCalculationNecessary()
        {
            // True whenever the strategy was built with an axis; the constructor itself does not
            // check for null.
            return _axis != null;
        }

        /// <summary>
        /// Gets the state of inputs.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            // A missing converter or axis counts as Done, so it never holds the validation back.
            var convertersValidationStates = (_converter?.GetValidationState()) ?? ValidationState.Done;
            var motorValidationStates = (_axis?.GetValidateMotorValidationState()) ?? ValidationState.Done;
            
            // Failed wins over Pending. For example, converter Pending and motor Failed gives
            // Failed; converter Pending and motor Done gives Pending; both Done gives Done.
            if (convertersValidationStates == ValidationState.Failed || motorValidationStates == ValidationState.Failed)
            {
                return ValidationState.Failed;
            }

            if (convertersValidationStates == ValidationState.Pending || motorValidationStates == ValidationState.Pending)
            {
                return ValidationState.Pending;
            }

            return ValidationState.Done;
        }

        /// <summary>
        /// Gets the input data for validation.
        /// </summary>
        /// <returns>The validation input.</returns>
        public ValidateMotorConverterConfigCombinationInput GetInputData()
        {
            // With a null factory the null-conditional yields null, and the null-forgiving
            // operators below pass that null on into the input unchanged.
            var converterData = _converterForAxisFactory?.GetConverterDataForAxis(_axis.Id);
            var motorData = _motorData4AxisFactory?.Create(_axis.Id);
            return new ValidateMotorConverterConfigCombinationInput(converterData!, motorData!);
        }

        /// <summary>
        /// Sets the validation result to the axis.
        /// </summary>
        /// <param name="result">The validation result.</param>
        public void SetValidationResult(ValidateMotorConverterConfigCombinationResult result)
        {
            _axis!.SetMotorConverterConfigCombinationValidationResult(result);
        }

        /// <summary>
        /// Sets the validation state to the axis.
        /// </summary>
        /// <param name="validationState">The validation state.</param>
        public void SetValidationState(ValidationState validationState)
        {
            _axis!.SetMotorConverterConfigCombinationValidationState(validationState);
        }

        /// <summary>
        /// Deletes the validation result from the axis.
        /// </summary>
        public void DeleteValidationResult()
        {
            _axis!.DeleteMotorConverterConfigCombinationValidationResult();
        }

        /// <summary>
        /// Deletes the validation state from the axis.
        /// </summary>
        public void DeleteValidationState()
        {
            _axis!.DeleteMotorConverterConfigCombinationValidationState();
        }

        /// <summary>
        /// Starts listening for changes relevant for the validation.
        /// </summary>
        public void RegisterForEvents()
        {
            // Axis-level subscriptions come before the id-level ones, so a later motor or
            // converter swap still reaches Notify and triggers re-registration.
            _changeObserver.Register(this, _axis.Id, _motorCreatedOrRemovedNotifications);
            RegisterMotor();
            _changeObserver.Register(this, _axis.Id, _converterCreatedOrRemovedNotifications);
            RegisterConverter();
        }

        /// <summary>
        /// Stops listening for changes relevant for the validation.
        /// </summary>
        public void UnregisterFromEvents()
        {
            // Removes every registration of this strategy, including the motor and converter id
            // subscriptions and the axis-level ones.
            _changeObserver.UnRegisterAll(this);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Motor and converter are handled independently, so one notification batch can rebuild
            // both. InputChanged is raised for every batch, even when nothing was rebuilt.
            if (notifications.ContainsAnyNotifications(_motorCreatedOrRemovedNotifications))
            {
                UnregisterMotor();
                RegisterMotor();
            }
            if (notifications.ContainsAnyNotifications(_converterCreatedOrRemovedNotifications))
            {
                UnregisterConverter();
                RegisterConverter();
            }
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        private void UnregisterMotor()
        {
            // A blank id means RegisterMotor subscribed nothing, so there is nothing to remove.
            if (string.IsNullOrWhiteSpace(_motorId))
            {
                return;
            }
            _changeObserver.UnRegister(this, _motorId);
            _motorId = null;
        }

        private void RegisterMotor()
        {
            // The current id is stored even when blank, so UnregisterMotor later sees that nothing
            // was subscribed.
            _motorId = _axis.GetMotorId();
            if (!string.IsNullOrWhiteSpace(_motorId))
            {
                _changeObserver.Register(this, _motorId, _motorNotifications);
            }
        }

        private void RegisterConverter()
        {
            // A single-axis drive type uses the frequency converter; any other drive type uses the
            // motor module. Both are handled through the same read-only converter interface.
            Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverter? converter = 
                _axis.GetPortfolioSettings().GetAxisDriveType().IsSingleAxis() ? 
                _axis.GetFrequencyConverter() : 
                _axis.GetMotorModule();
            // A missing converter maps to an empty string, so the blank check below skips
            // registration.
            _converterId = converter?.Id ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(_converterId)) 
            {
                _changeObserver.Register(this, _converterId, _converterNotifications);
                // Set only for a converter with an id; otherwise it keeps its current value, which
                // is null at first registration and after UnregisterConverter.
                _converter = converter;
            }
        }

        private void UnregisterConverter()
        {
            if (string.IsNullOrWhiteSpace(_converterId))
            {
                return;
            }
            _changeObserver.UnRegister(this, _converterId);
            // With the cache cleared, GetStateOfInputs treats the converter as Done until
            // RegisterConverter finds one again.
            _converter = null;
        }

        /// <summary>
        /// Explicit implementation of the observer interface's GetType, returning the runtime type
        /// of this strategy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
