/*
 * Builds input for the get-configuration search service for the motor of one axis, and keeps the
 * service's state and result. RegisterForEvents subscribes to axis notifications for motor
 * created, motor removed and free accessory changes. Through RegisterForMotorEvents it also
 * subscribes to the current motor's base type and hardware editor notifications. When the motor is
 * created or removed, that motor-level subscription moves to the new motor. Every notification
 * batch delivered to Notify ends by raising InputChanged, so the caller requests input again.
 * GetInputData chooses a geared-motor or plain-motor input builder based on the gearbox portfolio
 * of the axis.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Desktop.Motor.UI.Backend
{
    /// <summary>
    ///     Controller strategy for getting the configuration of a motor
    /// </summary>
    public class GetConfigurationControllerStrategy : IGetConfigurationControllerStrategy, IChangeNotifiable
    {
        #region Fields

        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;
        private readonly CultureInfo _culture;
        /// <summary>
        /// Cached motor, set together with its motor-level subscription and cleared when that
        /// subscription is removed. GetStateOfInputs relies on it alone.
        /// </summary>
        private IMotor _motor;
        private GetConfigurationResult _result;
        private SearchServiceState _state;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;

        #endregion

        #region Properties

        /// <summary>
        ///     Get or set the search service result
        /// </summary>
        public GetConfigurationResult Result
        {
            get => _result;
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Get or set the search service state
        /// </summary>
        public SearchServiceState State
        {
            get => _state;
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Events

        /// <summary>
        ///     The state of search service was changed.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        ///     Event get raised if search result is ready.
        /// </summary>
        public event EventHandler ResultChanged;

        /// <summary>
        ///     The inputs changed
        /// </summary>
        public event EventHandler InputChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GetConfigurationControllerStrategy"/> class.
        /// </summary>
        public GetConfigurationControllerStrategy(IAxis axis, IChangeObserver changeObserver, IConfigInputBuilderFactory configInputBuilderFactory, CultureInfo culture)
        {
            _axis = axis;
            _changeObserver = changeObserver;
            _configInputBuilderFactory = configInputBuilderFactory;
            _culture = culture;
        }

        #endregion
        
        /// <summary>
        /// Subscribed against the motor's id, separately from the axis subscription. It is
        /// therefore removed by id whenever the cached motor is replaced or cleared.
        /// </summary>
        private readonly HashSet<int> _motorNotifications = new HashSet<int>
        {
            (int)MotorNotifications.BaseTypeSelected,
            (int)MotorNotifications.HardwareEditorSettingsChanged,
            (int)MotorNotifications.HardwareEditorSettingsChanged
        };

        /// <summary>
        /// Axis-level notifications. Only motor created and motor removed cause re-subscription; a
        /// free accessory change only leads to InputChanged in Notify.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new HashSet<int>()
        {
            (int)AxisNotifications.MotorCreated,
            (int)AxisNotifications.MotorRemoved,
            (int)AxisNotifications.FreeAccessoryChanged,
        };

        #region Features

        public void RegisterForEvents()
        {
            // The axis subscription comes first, then the current motor is cached and subscribed
            // to, if there is one.
            _changeObserver.Register(this, _axis.Id, _axisNotifications);
            RegisterForMotorEvents(_axis.GetMotor());
        }

        public void UnregisterFromEvents()
        {
            // The motor-level subscription is removed first, even when there is no axis.
            UnRegisterFromMotorEvents();
            if (_axis == null) return;
            _changeObserver.UnRegister(this, _axis.Id);
        }

        /// <summary>
        ///     Returns input data for search service and the Result is <see cref="GetConfigurationInput"/>.
        /// </summary>
        /// <returns>Input for <see cref="GetConfigurationInput"/></returns>
        public GetConfigurationInput GetInputData()
        {
            // Stays Undefined when there is no axis.
            var productType = DetailedConfigurationProductType.Undefined;

            if (_axis != null)
            {
                productType = GetDetailedMotorProductType(_axis.GetPortfolioSettings().GetGearBoxForPortfolio());
            }

            IConfigInputBuilder configInputBuilder;
            // Only GearedMotor selects the geared builder. Both NonGearedMotor and Undefined fall
            // through to CreateForMotor.
            if (productType == DetailedConfigurationProductType.GearedMotor)
            {
                configInputBuilder = _configInputBuilderFactory.CreateForGearedMotor(_axis.Id, null, _culture);
            }
            else
            {
                configInputBuilder = _configInputBuilderFactory.CreateForMotor(_axis.Id, null, _culture);
            }          
 
            // The request is always tagged with ConfigurationUseCase.Other.
            return new GetConfigurationInput(configInputBuilder, ConfigurationUseCase.Other);
        }

        /// <summary>
        /// Checks the portfolio flags in a fixed order: non-geared, direct gearbox, then adapter
        /// gearbox. The first true flag wins, and both gearbox variants map to GearedMotor. For
        /// example, a portfolio with only MotorTypeIsAdapterGearBoxMotor set yields GearedMotor,
        /// and one with no flag set stays Undefined.
        /// </summary>
        private static DetailedConfigurationProductType GetDetailedMotorProductType(GearboxPortfolio gearboxPortfolio)
        {
            var productType = DetailedConfigurationProductType.Undefined;
            if (gearboxPortfolio.MotorTypeIsNonGearedMotor)
            {
                productType = DetailedConfigurationProductType.NonGearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsDirectGearBoxMotor)
            {
                productType = DetailedConfigurationProductType.GearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsAdapterGearBoxMotor)
            {
                productType = DetailedConfigurationProductType.GearedMotor;
            }

            return productType;
        }

        public ValidationState GetStateOfInputs()
        {
            // Validity depends only on whether a motor is cached; this service needs no option
            // input.
            if (_motor != null)
            {
                return ValidationState.Valid;
            }
            return ValidationState.InputMissing;
        }

        public void SetSearchServiceState(SearchServiceState state) => State = state;

        public void SetSearchServiceProgress(int progress)
        {
            // no progress
        }

        public void SetSearchServiceResult(GetConfigurationResult result)
        {
            Result = result;
        }

        #endregion

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the container for this axis is inspected for re-subscription. InputChanged is
            // still raised for every batch, including batches with only motor-level notifications.
            HandleAxisChanges(notifications.FirstOrDefault(notificationContainer =>
                notificationContainer.ObjectId == _axis.Id));
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A null container, meaning nothing was reported for this axis, is ignored. Being virtual,
        /// this lets subclasses react to further axis notifications.
        /// </summary>
        protected virtual void HandleAxisChanges(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null) return;
            if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.MotorCreated) ||
                occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.MotorRemoved))
            {
                OnMotorCreatedOrRemoved();
            }
        }

        private void OnRelevantInputChanged(object sender, EventArgs e)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnMotorCreatedOrRemoved()
        {            
            RegisterForMotorEvents(_axis.GetMotor());
        }

        private void RegisterForMotorEvents(IMotor motor)
        {
            // Unsubscribing from the old motor first stops notifications from a replaced motor.
            // With a null motor, nothing stays subscribed at motor level.
            UnRegisterFromMotorEvents();
            if (motor == null) return;
            _motor = motor;

            _changeObserver.Register(this, _motor.Id, _motorNotifications);
        }

        private void UnRegisterFromMotorEvents()
        {
            // Returns early when no motor is cached, so UnRegister is called only for a motor that
            // was registered.
            if (_motor == null) return;
            _changeObserver.UnRegister(this, _motor.Id);
            _motor = null;
        }

        /// <summary>
        /// The explicit interface member simply returns the runtime type of this instance.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
