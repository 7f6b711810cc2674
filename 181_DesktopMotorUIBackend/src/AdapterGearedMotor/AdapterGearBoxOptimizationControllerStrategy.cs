/*
 * Supplies the input for a search of available adapter geared motors and tells listeners when that
 * input may have changed. Through the change observer it watches the axis for MotorCreated and
 * ReferenceSpeedChanged, and the current motor for BaseTypeSelected and ManufacturerSeriesChanged.
 * Each Notify raises InputChanged, after re-registering for the motor when the axis reports
 * MotorCreated. GetInputData reads the selected base type from the registered motor, and
 * everything else from the axis and the two factories. The inputs are always reported Valid, and
 * the state and result setters raise events on every assignment.
 */
using Shared.Common.Infrastructure.Commons;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.DomainServices.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor
{
    public class AdapterGearBoxOptimizationControllerStrategy
        : IControllerStrategy<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult>,
            IChangeNotifiable
    {
        /// <summary>
        /// This field is set only while the object is registered with the observer for this motor,
        /// and it is null otherwise. Before RegisterForEvents runs, GetInputData therefore sees no
        /// motor.
        /// </summary>
        private IMotor _motor;
        private readonly HashSet<int> _motorNotifications = new()
        {
            (int)MotorNotifications.BaseTypeSelected,
            (int)MotorNotifications.ManufacturerSeriesChanged,
        };
        /// <summary>
        /// Of these axis ids, only MotorCreated triggers motor re-registration.
        /// ReferenceSpeedChanged only leads to InputChanged.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new()
        {
            (int)AxisNotifications.MotorCreated,
            (int)AxisNotifications.ReferenceSpeedChanged,
        };
        private readonly IChangeObserver _changeObserver;
        private readonly IAxis _axis;
        private GetAvailableAdapterGearedMotorResult _result;
        private SearchServiceState _state;
        private readonly IConverterDataProviderFactory _converterDataProviderFactory;
        private readonly IAxisDataForMotorFactory _axisDataForMotorFactory;

        public event EventHandler InputChanged;

        public event EventHandler StateChanged;

        public event EventHandler ResultChanged;

        public AdapterGearBoxOptimizationControllerStrategy(
            IAxis axis,
            IChangeObserver changeObserver,
            IConverterDataProviderFactory converterDataProviderFactory,
            IAxisDataForMotorFactory axisDataForMotorFactory
        )
        {
            _axis = axis;
            _changeObserver = changeObserver;
            _converterDataProviderFactory = converterDataProviderFactory;
            _axisDataForMotorFactory = axisDataForMotorFactory;
        }

        public GetAvailableAdapterGearedMotorResult Result
        {
            get => _result;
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

        public void RegisterForEvents()
        {
            // The axis is registered first, then the axis's current motor if there is one. Unlike
            // UnregisterFromEvents, this method needs a non-null axis.
            _changeObserver.Register(this, _axis.Id, _axisNotifications);
            RegisterForMotorEvents(_axis.GetMotor());
        }

        public void UnregisterFromEvents()
        {
            // The motor registration is removed before the null-axis check, so it is dropped even
            // when there is no axis.
            UnRegisterFromMotorEvents();

            if (_axis == null)
            {
                return;
            }

            _changeObserver.UnRegister(this, _axis.Id);
        }

        private void OnMotorCreatedOrRemoved()
        {
            // The motor is re-read from the axis. If the axis no longer has one, the old
            // registration is dropped and _motor stays null.
            RegisterForMotorEvents(_axis.GetMotor());
        }

        private void RegisterForMotorEvents(IMotor motor)
        {
            // The previous motor is always unregistered first, so at most one motor is registered
            // at a time. Passing the same motor again unregisters it and then registers it anew.
            UnRegisterFromMotorEvents();

            if (motor == null)
            {
                return;
            }

            _motor = motor;
            _changeObserver?.Register(this, _motor.Id, _motorNotifications);
        }

        private void UnRegisterFromMotorEvents()
        {
            if (_motor == null)
            {
                return;
            }

            _changeObserver?.UnRegister(this, _motor.Id);
            _motor = null;
        }

        private void OnRelevantInputChanged(object sender, EventArgs e)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        public GetAvailableAdapterGearedMotorInput GetInputData()
        {
            var serviceInputReaderFromAdapter = new ServiceInputReaderFromAdapter(
                _axis,
                _motor
            );

            // A null motor gives a null product data id, which is passed on as is.
            var baseTypeDataId = _motor?.GetSelectedBaseTypeDataId();
            var dimensioningSpecifications = serviceInputReaderFromAdapter.ReadGearedDimensioningSpecifications();
            var motorPortfolioSettings = serviceInputReaderFromAdapter.ReadMotorPortfolioSettings();
            var standardSupplySystem = _axis.GetPortfolioSettings().GetStandardSupplySystem();
            var converterDataProvider = _converterDataProviderFactory.GetConverterDataProvider(_axis.Id);
            var axisDataForMotors = _axisDataForMotorFactory.GetAxisDataForMotor(_axis.Id);
            return new GetAvailableAdapterGearedMotorInput(
                motorProductDataId: baseTypeDataId,
                dimensioningSpecifications: dimensioningSpecifications,
                motorPortfolioSettings: motorPortfolioSettings,
                standardSupplySystem: standardSupplySystem,
                converterDataProvider: converterDataProvider,
                axisDataForMotors: axisDataForMotors);
        }

        public ValidationState GetStateOfInputs()
        {
            // No input check happens, so the search is never held as Pending.
            return ValidationState.Valid;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public void SetSearchServiceProgress(int progress)
        {
            //Not Needed
        }

        public void SetSearchServiceResult(GetAvailableAdapterGearedMotorResult result)
        {
            Result = result;
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only the container whose ObjectId matches the axis is examined. A notification that
            // only concerns the motor yields null, and HandleAxisChanges ignores it.
            HandleAxisChanges(
                notifications.FirstOrDefault(notificationContainer =>
                    notificationContainer.ObjectId == _axis.Id
                )
            );

            // InputChanged is raised for every notification, after any motor re-registration, so
            // listeners that re-read input see the new motor.
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        private void HandleAxisChanges(OccurredNotifications occurredNotifications)
        {
            if (occurredNotifications == null)
            {
                return;
            }

            //Motor created or removed
            if (occurredNotifications.GetNotificationIds().Contains((int)AxisNotifications.MotorCreated))
            {
                OnMotorCreatedOrRemoved();
            }
        }

        /// <summary>
        /// Inside the class, GetType() binds to object.GetType, not to this explicit
        /// implementation, so the call returns the runtime type without recursing.
        /// </summary>
        System.Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
