/*
 * Feeds the geared-motor search with input read from an axis and its motor, and stores the state
 * and result that the search reports back. It registers with a change observer for a fixed set of
 * axis notifications and for motor notifications on whichever motor the axis currently holds. On
 * each notification Notify moves the motor registration if the axis's motor id has changed, then
 * raises InputChanged. SetSearchServiceState and SetSearchServiceResult set properties whose
 * change events GearBoxOptimizationController relays. RegisterForEvents must run before any
 * notification can arrive, and UnregisterFromEvents removes every registration at once.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.GearedMotor
{
    public class GearBoxOptimizationControllerStrategy : IControllerStrategy<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult>,
        IChangeNotifiable
    {
        /// <summary>
        /// The motor whose notifications are currently registered with the observer; null while no
        /// motor is registered.
        /// </summary>
        private IMotor _motor;
        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;

        public event EventHandler InputChanged;
        public event EventHandler StateChanged;
        public event EventHandler ResultChanged;

        /// <summary>
        /// The notification enums are stored as ints because the observer registration takes
        /// integer notification ids.
        /// </summary>
        private readonly HashSet<int> _motorNotifications = new HashSet<int>
            {
                (int)MotorNotifications.Support1AxialForceRatiosChanged,
                (int)MotorNotifications.Support2AxialForceRatiosChanged
            };

        /// <summary>
        /// MotorChanged is among these, which is what lets Notify notice a motor swap on the axis.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new HashSet<int>
            {
                (int)AxisNotifications.MotorChanged, (int)AxisNotifications.SupplySystemChanged,
                (int)AxisNotifications.FactorsForSimpleMotorSelectionChanged
            };
        private GetAvailableGearedMotorResult _result;
        private SearchServiceState _state;
        private readonly IConverterDataProviderFactory _converterDataProviderFactory;
        private readonly IAxisDataForMotorFactory _axisDataForMotorFactory;

        public GearBoxOptimizationControllerStrategy(IAxis axis, IChangeObserver changeObserver, IConverterDataProviderFactory converterDataProviderFactory, IAxisDataForMotorFactory axisDataForMotorFactory)
        {
            _axis = axis;
            _changeObserver = changeObserver;
            _converterDataProviderFactory = converterDataProviderFactory;
            _axisDataForMotorFactory = axisDataForMotorFactory;
        }

        public GetAvailableGearedMotorResult Result
        {
            get => _result;
            // No equality guard: each call of SetSearchServiceResult raises ResultChanged, even
            // with the same result.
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

        /// <summary>
        /// The notification set is not inspected; any notification raises InputChanged. Example:
        /// the axis motor changes from id A to id B, so A is unregistered, B registered, then
        /// InputChanged fires. If the motor is removed, the ids differ (null versus A),
        /// RegisterForMotorEvents(null) unregisters A and leaves _motor null.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            var currentMotor = _axis.GetMotor();
            if (currentMotor?.Id != _motor?.Id)
            {
                RegisterForMotorEvents(currentMotor);
            }

            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        public void RegisterForEvents()
        {
            _changeObserver.Register(this, _axis.Id, _axisNotifications);
            // Motor registration covers the motor present at this call; Notify moves it to a new
            // motor when the axis reports one.
            RegisterForMotorEvents(_axis.GetMotor());
        }

        public void UnregisterFromEvents()
        {
            // _motor itself is not cleared here, so a later RegisterForEvents passes through
            // UnRegisterFromMotorEvents for that motor before registering again.
            _changeObserver.UnRegisterAll(this);
        }

        private void RegisterForMotorEvents(IMotor motor)
        {
            // Unregistering first keeps at most one motor registration active at a time.
            UnRegisterFromMotorEvents();
            if (motor == null)
            {
                return;
            }

            _motor = motor;
            _changeObserver.Register(this, _motor.Id, _motorNotifications);
        }

        private void UnRegisterFromMotorEvents()
        {
            if (_motor == null)
            {
                return;
            }

            _changeObserver.UnRegister(this, _motor.Id);
            _motor = null;
        }

        public GetAvailableGearedMotorInput GetInputData()
        {
            // Reads from the tracked _motor rather than asking the axis again; with no motor, the
            // product data id is null and the reader receives a null motor.
            var serviceInputReaderFromAdapter = new ServiceInputReaderFromAdapter(_axis, _motor);
            var gearedMotorProductDataId = _motor?.GetSelectedBaseTypeDataId();

            var gearedDimensioningSpecifications = serviceInputReaderFromAdapter.ReadGearedDimensioningSpecifications();
            var gearedMotorPortfolioSettings = serviceInputReaderFromAdapter.ReadMotorPortfolioSettings();

            var standardSupplySystem = _axis.GetPortfolioSettings().GetStandardSupplySystem();
            var converterDataProvider = _converterDataProviderFactory.GetConverterDataProvider(_axis.Id);
            var axisDataForMotors = _axisDataForMotorFactory.GetAxisDataForMotor(_axis.Id);
            return new GetAvailableGearedMotorInput(gearedMotorProductDataId, gearedDimensioningSpecifications, gearedMotorPortfolioSettings,
                standardSupplySystem, converterDataProvider, axisDataForMotors);
        }

        public ValidationState GetStateOfInputs()
        {
            // Inputs are reported valid regardless of axis or motor contents.
            return ValidationState.Valid;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceResult(GetAvailableGearedMotorResult result)
        {
            Result = result;
        }

        Type IChangeNotifiable.GetType()
        {
            // Inside the explicit implementation the bare call binds to object.GetType, so it
            // returns the runtime type without recursing.
            return GetType();
        }
    }
}
