/*
 * Runs a two-step reset of the options for an adapter-geared motor. ResetOptions asks the
 * gearbox-adapter strategy to recompute. When that step succeeds, its IsDriveTrain consequence is
 * read and the motor strategy is asked to recompute. Each strategy's result is published through
 * its own property and event. A motor result also writes the motor base type, load factors and
 * both configurations to the axis. State follows the adapter step except for its success, and the
 * motor step except while it runs, so the UI does not see success until the motor step finishes.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using CommonConfigurationConsequenceFunctions = Shared.Common.DomainServices.Commons.ConfigurationEngine.CommonConfigurationConsequenceFunctions;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor
{
    public class AdapterGearedResetConfigurationController : IController
    {
        private readonly IAxis _axis;

        private readonly IMotor _motor;

        private IConfiguration _gearBoxAdapterConfiguration;

        private IConfiguration _motorConfiguration;

        private SearchServiceState _state;

        /// <summary>
        /// Drives the first step. Its success starts the motor step.
        /// </summary>
        private readonly AdapterGearBoxResetConfigurationControllerStrategy _adapterGearedResetConfigurationControllerStrategy;

        /// <summary>
        /// Has the same type as the adapter strategy but drives the second step. The constructor's
        /// parameter order decides which instance plays which role.
        /// </summary>
        private readonly AdapterGearBoxResetConfigurationControllerStrategy _motorResetConfigurationControllerStrategy;

        public event EventHandler StateChanged;

        public event EventHandler MotorConfigurationResultChanged;

        public event EventHandler GearBoxAdapterConfigurationResultChanged;

        readonly private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>
            GearboxAdapterControllerStateMachine;

        readonly private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>
            MotorControllerStateMachine;

        public SearchServiceState State
        {
            get { return _state; }

            set
            {
                if (value != _state)
                {
                    _state = value;
                    StateChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }
        }

        public IConfiguration GearBoxAdapterConfigurationResult
        {
            get { return _gearBoxAdapterConfiguration; }

            set
            {
                if (_gearBoxAdapterConfiguration != value)
                {
                    _gearBoxAdapterConfiguration = value;
                    GearBoxAdapterConfigurationResultChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }
        }

        public IConfiguration MotorConfigurationResult
        {
            get { return _motorConfiguration; }

            set
            {
                if (_motorConfiguration != value)
                {
                    _motorConfiguration = value;
                    MotorConfigurationResultChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }
        }

        public AdapterGearedResetConfigurationController(
            IAxis axis,
            AdapterGearBoxResetConfigurationControllerStrategy gearBoxAdapterResetConfigurationControllerStrategy,
            AdapterGearBoxResetConfigurationControllerStrategy motorResetConfigurationControllerStrategy,
            ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> gearboxAdapterControllerStateMachine,
            ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> motorControllerStateMachine)
        {
            _axis = axis;
            // The motor is read from the axis once, here. SaveConfigurationResults uses _motor and
            // _axis without null checks, so a motor result needs both to be set.
            _motor = axis?.GetMotor();
            _adapterGearedResetConfigurationControllerStrategy = gearBoxAdapterResetConfigurationControllerStrategy;
            _motorResetConfigurationControllerStrategy = motorResetConfigurationControllerStrategy;
            GearboxAdapterControllerStateMachine = gearboxAdapterControllerStateMachine;
            MotorControllerStateMachine = motorControllerStateMachine;

        }
        public void Initialize()
        {
            // All four handlers are attached before either state machine is initialized, so any
            // events raised while they start are already handled.
            _adapterGearedResetConfigurationControllerStrategy.ResultChanged +=
                GearBoxAdapterResetConfigurationControllerStrategyResultChanged;
            _adapterGearedResetConfigurationControllerStrategy.StateChanged +=
                GearBoxAdapterResetConfigurationControllerStrategyStateChanged;

            _motorResetConfigurationControllerStrategy.ResultChanged +=
                MotorResetConfigurationControllerStrategyResultChanged;
            _motorResetConfigurationControllerStrategy.StateChanged +=
                MotorResetConfigurationControllerStrategyStateChanged;

            GearboxAdapterControllerStateMachine.Initialize();
            MotorControllerStateMachine.Initialize();
        }

        public void Deinitialize()
        {
            // Deinitialize detaches in the same order as Initialize attached. The state machines
            // are stopped last, after the handlers are removed.
            _adapterGearedResetConfigurationControllerStrategy.ResultChanged -=
                GearBoxAdapterResetConfigurationControllerStrategyResultChanged;
            _adapterGearedResetConfigurationControllerStrategy.StateChanged -=
                GearBoxAdapterResetConfigurationControllerStrategyStateChanged;

            _motorResetConfigurationControllerStrategy.ResultChanged -=
                MotorResetConfigurationControllerStrategyResultChanged;
            _motorResetConfigurationControllerStrategy.StateChanged -=
                MotorResetConfigurationControllerStrategyStateChanged;

            GearboxAdapterControllerStateMachine.Deinitialize();
            MotorControllerStateMachine.Deinitialize();
        }

        public void ResetOptions()
        {
            // This is the only public way to start the reset chain.
            OnRelevantInputChanged(this, System.EventArgs.Empty);
        }

        private void GearBoxAdapterResetConfigurationControllerStrategyStateChanged(object sender, EventArgs e)
        {
            if (_adapterGearedResetConfigurationControllerStrategy == null)
            {
                return;
            }

            // A success is not forwarded at this point, so the UI does not see the reset as
            // finished while the motor step is still to come. For example, Running from this step
            // is copied into State.
            if (_adapterGearedResetConfigurationControllerStrategy.State != SearchServiceState.ServiceSucceeded)
            {
                State = _adapterGearedResetConfigurationControllerStrategy.State;
            }

            // On success, the adapter step hands over to the motor step instead of updating State.
            if (_adapterGearedResetConfigurationControllerStrategy.State == SearchServiceState.ServiceSucceeded)
            {
                // Reads the IsDriveTrain consequence of the adapter result. If the result has no
                // configuration, null is passed on as the consequence.
                var changeGearbox = CommonConfigurationConsequenceFunctions.GetBoolLimit(
                    _adapterGearedResetConfigurationControllerStrategy.Result.Configuration?.ConfigConsequence,
                    ConfigurationConsequenceList.IsDriveTrain);

                // The third flag is false here, while the adapter step receives true in
                // OnRelevantInputChanged. The fourth flag carries the drive-train value read
                // above.
                _motorResetConfigurationControllerStrategy.OnRelevantInputChanged(
                    this,
                    System.EventArgs.Empty,
                    false,
                    changeGearbox);
            }
        }

        private void GearBoxAdapterResetConfigurationControllerStrategyResultChanged(object sender, EventArgs e)
        {

            if (_adapterGearedResetConfigurationControllerStrategy?.Result == null)
            {
                return;
            }

            // Only stores and publishes the configuration. It is saved to the axis later, together
            // with the motor result, by SaveConfigurationResults.
            GearBoxAdapterConfigurationResult = _adapterGearedResetConfigurationControllerStrategy.Result.Configuration;
        }

        private void MotorResetConfigurationControllerStrategyStateChanged(object sender, EventArgs e)
        {
            if (_motorResetConfigurationControllerStrategy == null)
            {
                return;
            }

            // Running from the motor step is not forwarded; every other motor state, such as
            // ServiceSucceeded, is copied into State. For example, adapter Running followed by
            // motor Running leaves State at Running, and a motor success then sets
            // ServiceSucceeded.
            if (_motorResetConfigurationControllerStrategy.State != SearchServiceState.ServiceIsRunning)
            {
                State = _motorResetConfigurationControllerStrategy.State;
            }
        }

        private void MotorResetConfigurationControllerStrategyResultChanged(object sender, EventArgs e)
        {
            if (_motorResetConfigurationControllerStrategy?.Result == null)
            {
                return;
            }

            // This property must be set before the save, because SaveConfigurationResults reads it
            // back.
            MotorConfigurationResult = _motorResetConfigurationControllerStrategy.Result.Configuration;
            SaveConfigurationResults();
        }

        private void SaveConfigurationResults()
        {
            // The base type is rebuilt from the motor's current selection. The last two
            // constructor arguments are passed as null.
            var motorBasetypeInformation = new MotorBasetypeInformation(
                _motor.GetSelectedBaseTypeDataId(),
                _motor.GetSelectedBaseTypeOrderNumber(),
                _motor.GetSelectedBaseTypeProductFamily(),
                _motor.GetInverterMountingOfProduct(),
                null,
                null);
            // The adapter configuration passed here is the latest adapter result. It is null if no
            // adapter result has arrived yet.
            _axis.SetMotorWithOptions(motorBasetypeInformation, _motor.GetLoadFactorsForSimpleSelection(), MotorConfigurationResult, GearBoxAdapterConfigurationResult);
        }

        private void OnRelevantInputChanged(object sender, System.EventArgs e)
        {
            // Starts the adapter step with the flags true and false. The motor step is then
            // triggered by this strategy's success in
            // GearBoxAdapterResetConfigurationControllerStrategyStateChanged.
            _adapterGearedResetConfigurationControllerStrategy
                .OnRelevantInputChanged(
                    this,
                    System.EventArgs.Empty,
                    true,
                    false);
        }
    }
}
