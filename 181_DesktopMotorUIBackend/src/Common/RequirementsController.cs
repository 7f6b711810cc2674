/*
 * Turns the state and result of an application-requirements search for one axis into a
 * RequirementsForMotorInformation value for rotary motors. Initialize gets a strategy and state
 * machine from the factory, listens to the strategy's ResultChanged and starts the state machine;
 * Deinitialize undoes these steps in reverse. UpdateRequirementsInformation reads the axis load
 * and the strategy's ServiceState and ServiceResult, then picks one flag combination, so it relies
 * on Initialize having assigned the strategy.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetApplicationRequirements;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Backend.Common
{
    public class RequirementsController : RequirementsControllerBase<GetApplicationRequirementsResult, RequirementsForMotor>
    {
        public RequirementsController(IReadOnlyAxis axis, IChangeObserver changeObserver, IRequirementsControllerStrategyFactory requirementsControllerStrategyFactory) : base(axis, changeObserver)
        {
            RequirementsControllerStrategyFactory = requirementsControllerStrategyFactory;
        }

        private IRequirementsControllerStrategyFactory RequirementsControllerStrategyFactory { get; }

        public override void Initialize()
        {
            RegisterForAxisEvents();
            (RequirementsControllerStrategy, RequirementsControllerStateMachine) = RequirementsControllerStrategyFactory.Create(Axis);
            // The handler is attached before the state machine is initialized, so no ResultChanged
            // raised from then on is missed.
            RequirementsControllerStrategy.ResultChanged += OnResultChanged;
            RequirementsControllerStateMachine.Initialize();
        }

        public override void Deinitialize()
        {
            RequirementsControllerStrategy.ResultChanged -= OnResultChanged;
            RequirementsControllerStateMachine.Deinitialize();
            UnRegisterFromAllEvents();
        }

        protected override void UpdateRequirementsInformation()
        {
            // Hints are shown only when a load cycle exists and is a load characteristic or a
            // constant load; a missing load group or cycle leaves showHints false.
            var axisLoadCycle = Axis.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle();
            var showHints = false;
            if (axisLoadCycle != null)
            {
                showHints = axisLoadCycle.IsLoadCharacteristic() || axisLoadCycle.IsConstantLoad();
            }

            // Falls back to 1 while there is no result yet; a result with CountOfMotors 2 passes 2
            // in every branch below, including the running and failure cases.
            var countOfMotors = RequirementsControllerStrategy.ServiceResult?.CountOfMotors ?? 1;
            if (!Axis.GetLoadAdapter().HasLoad())
            {
                RequirementsForMotorInformation = new RequirementsForMotorInformation<RequirementsForMotor>(false, false, false, null, showHints, countOfMotors);

                return;
            }

            // The first leading flag is set only on success with non-null requirements, the second
            // only while the service runs, and the third for every state other than running and
            // succeeded.
            switch (RequirementsControllerStrategy.ServiceState)
            {
                case SearchServiceState.ServiceIsRunning:
                    RequirementsForMotorInformation = new RequirementsForMotorInformation<RequirementsForMotor>(false, true, false, null, showHints, countOfMotors);
                    break;
                case SearchServiceState.ServiceSucceeded:
                    var requirements = RequirementsControllerStrategy.ServiceResult?.Requirements;

                    if (requirements != null)
                    {
                        RequirementsForMotorInformation = new RequirementsForMotorInformation<RequirementsForMotor>(true, false, false, requirements, showHints, countOfMotors);
                    }
                    else
                    {
                        RequirementsForMotorInformation = new RequirementsForMotorInformation<RequirementsForMotor>(false, false, false, null, showHints, countOfMotors);
                    }

                    break;
                default:
                    RequirementsForMotorInformation = new RequirementsForMotorInformation<RequirementsForMotor>(false, false, true, null, showHints, countOfMotors);
                    break;
            }
        }
    }
}
