/*
 * Connects a motor change-configuration strategy to the UI and to the axis's motor. Initialize
 * subscribes to the strategy's result and state events and starts the state machine, and
 * Deinitialize undoes both in reverse order. A strategy state change is copied into State. A
 * non-null strategy result becomes MotorConfiguration and is then saved on the motor together with
 * the axis's motor count. RaiseSelectionChanged passes a chosen option and value on to the
 * strategy.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using CommonConfigurationConsequenceFunctions=Shared.Common.DomainServices.Commons.ConfigurationEngine.CommonConfigurationConsequenceFunctions;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor
{
    public class AdapterGearedMotorChangeConfigurationController : IController
    {
        private Siemens.Sizer.ConfigurationEngineInterface.IConfiguration _adapterGearboxConfiguration;

        private Siemens.Sizer.ConfigurationEngineInterface.IConfiguration _motorConfiguration;

        /// <summary>
        /// Backing field for State; StateChanged fires only when a different value is assigned.
        /// </summary>
        private SearchServiceState _state;

        public event System.EventHandler AdapterGearboxConfigurationResultChanged;

        public event System.EventHandler MotorConfigurationResultChanged;

        /// <summary>
        /// Source of both results and states. Initialize and Deinitialize use it without a null
        /// check, so it must be supplied for those calls to work.
        /// </summary>
        readonly private Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult> MotorStrategy;

        public event System.EventHandler StateChanged;

        /// <summary>
        /// May be null. In that case _motor is null too, and SaveConfigurationResults returns
        /// before it touches Axis.
        /// </summary>
        private Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis Axis { get; }

        private readonly Shared.Motor.Infrastructure.Adapter.Interfaces.IMotor _motor;

        readonly private ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult> MotorConfigurationStateMachine;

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

        public Siemens.Sizer.ConfigurationEngineInterface.IConfiguration AdapterGearboxConfiguration
        {
            get { return _adapterGearboxConfiguration; }

            set
            {
                // IConfiguration is an interface and cannot overload !=, so this is a reference
                // comparison. A different object with equal content still raises the event.
                if (_adapterGearboxConfiguration != value)
                {
                    _adapterGearboxConfiguration = value;
                    AdapterGearboxConfigurationResultChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }
        }

        public Siemens.Sizer.ConfigurationEngineInterface.IConfiguration MotorConfiguration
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

        public AdapterGearedMotorChangeConfigurationController(
            IAxis axis,
            Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult> motorStrategy,
            ControllerStateMachine<IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult>, ChangeConfigurationInput, ChangeConfigurationResult> motorStateMachine)
        {
            this.Axis = axis;
            MotorStrategy = motorStrategy;
            MotorConfigurationStateMachine = motorStateMachine;
            // The motor is read from the axis once, here. Later saves go to this instance even if
            // the axis is given another motor afterwards.
            this._motor = Axis?.GetMotor();
        }

        public void Initialize()
        {
            // The handlers are attached before the state machine is initialized, so any events
            // raised while it starts already reach this controller.
            MotorStrategy.ResultChanged += this.OnMotorContext_ResultChanged;
            MotorStrategy.StateChanged += this.OnMotorContext_StateChanged;

            MotorConfigurationStateMachine.Initialize();
        }

        public void Deinitialize()
        {
            // The state machine is stopped before the handlers are detached, which is the reverse
            // of Initialize.
            MotorConfigurationStateMachine.Deinitialize();

            MotorStrategy.ResultChanged -= this.OnMotorContext_ResultChanged;
            MotorStrategy.StateChanged -= this.OnMotorContext_StateChanged;
        }

        public void RaiseSelectionChanged(Siemens.Sizer.ConfigurationEngineInterface.IOption option,
            Siemens.Sizer.ConfigurationEngineInterface.IOptionValue optionValue)
        {
            (this.MotorStrategy as MotorChangeConfigurationControllerStrategy)?.StartCalc(option, optionValue);
        }

        private void OnMotorContext_StateChanged(object sender, System.EventArgs e)
        {
            if (MotorStrategy == null)
            {
                return;
            }
            State = MotorStrategy.State;
        }

        private void OnMotorContext_ResultChanged(object sender, System.EventArgs e)
        {
            // A null result is ignored, so MotorConfiguration keeps its previous value and nothing
            // is saved.
            if (MotorStrategy?.Result == null)
            {
                return;
            }
            // The setter raises MotorConfigurationResultChanged before the save runs, and only if
            // the configuration object changed. The save itself runs for every non-null result.
            MotorConfiguration = MotorStrategy.Result?.Configuration;
            SaveConfigurationResults();
        }

        private void SaveConfigurationResults()
        {
            if (_motor == null || MotorConfiguration == null)
            {
                return;
            }
            // Axis cannot be null here because _motor was obtained from it. The motor count from
            // the load distribution settings is passed with the primary order number, e.g. 2 for
            // an axis driven by two motors.
            int numberOfMotors = Axis.GetLoadDistributionSettings().GetNumberOfMotors();
            _motor.SaveChangedConfiguration(MotorConfiguration, MotorConfiguration.OrderNumbers.PrimaryOrderNumber, numberOfMotors);
        }
    }
}
