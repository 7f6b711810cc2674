/*
 * Turns the state and result of the linear application-requirements search for one axis into a
 * RequirementsForMotorInformation value for linear feeders. It follows the same Initialize and
 * Deinitialize order as the rotary RequirementsController, with its own strategy factory, and
 * differs mainly in the motor count: it is 1 unless the search has succeeded.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements;
using Shared.Motor.ApplicationServices.SS_GetApplicationRequirements;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    public class LinearRequirementsController : RequirementsControllerBase<GetLinearApplicationRequirementsResult, RequirementsForLinearFeeder>
    {
        public LinearRequirementsController(IReadOnlyAxis axis, IChangeObserver changeObserver, ILinearRequirementsControllerStrategyFactory requirementsControllerStrategyFactory) : base(axis, changeObserver)
        {
            RequirementsControllerStrategyFactory = requirementsControllerStrategyFactory;
        }

        private ILinearRequirementsControllerStrategyFactory RequirementsControllerStrategyFactory { get; }


        public override void Initialize()
        {
            RegisterForAxisEvents();
            (RequirementsControllerStrategy, RequirementsControllerStateMachine) = RequirementsControllerStrategyFactory.Create(Axis);
            // The handler is attached before the state machine starts, so no ResultChanged raised
            // from then on is missed.
            RequirementsControllerStrategy.ResultChanged += OnResultChanged;
            RequirementsControllerStateMachine.Initialize();
        }

        public override void Deinitialize()
        {
            // Uses the strategy and state machine assigned in Initialize.
            RequirementsControllerStrategy.ResultChanged -= OnResultChanged;
            RequirementsControllerStateMachine.Deinitialize();
            UnRegisterFromAllEvents();
        }

        protected override void UpdateRequirementsInformation()
        {
            // showHints is true only for a load cycle that is a load characteristic or a constant
            // load; without a load group or cycle it stays false.
            var axisLoadCycle = Axis.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle();
            var showHints = false;
            if (axisLoadCycle != null)
            {
                showHints = axisLoadCycle.IsLoadCharacteristic() || axisLoadCycle.IsConstantLoad();
            }

            if (!Axis.GetLoadAdapter().HasLoad())
            {
                // Without a load every leading flag is false and the motor count is fixed at 1.
                RequirementsForMotorInformation = new RequirementsForMotorInformation<RequirementsForLinearFeeder>(false, false, false, null, showHints, 1);

                return;
            }

            switch (RequirementsControllerStrategy.ServiceState)
            {
                case SearchServiceState.ServiceIsRunning:
                    RequirementsForMotorInformation = new RequirementsForMotorInformation<RequirementsForLinearFeeder>(false, true, false, null, showHints, 1);
                    break;
                case SearchServiceState.ServiceSucceeded:
                    var requirements = RequirementsControllerStrategy.ServiceResult.Requirements;
                    // Only a succeeded search takes the count from the result; e.g. CountOfMotors
                    // 3 yields 3 here, while the running and other states always pass 1.
                    var countOfMotors = RequirementsControllerStrategy.ServiceResult.CountOfMotors;
                    if (requirements != null)
                    {
                        RequirementsForMotorInformation = new RequirementsForMotorInformation<RequirementsForLinearFeeder>(true, false, false, requirements, showHints, countOfMotors);
                    }
                    else
                    {
                        RequirementsForMotorInformation = new RequirementsForMotorInformation<RequirementsForLinearFeeder>(false, false, false, null, showHints, countOfMotors);
                    }

                    break;
                default:
                    // Any state other than running and succeeded sets only the third leading flag.
                    RequirementsForMotorInformation = new RequirementsForMotorInformation<RequirementsForLinearFeeder>(false, false, true, null, showHints, 1);
                    break;
            }
        }
    }
}
