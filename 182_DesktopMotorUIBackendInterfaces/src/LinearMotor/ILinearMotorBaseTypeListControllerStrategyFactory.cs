/*
 * Creates, for an axis, the find-suitable-linear-motors strategy result together with its
 * IControllerStateMachine, returned as one named tuple.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorBaseTypeListControllerStrategyFactory
{
    (IControllerStrategyResult<FindSuitableLinearMotorsResult> controllerStrategy,
        IControllerStateMachine stateMachine) Create(IAxis axis);
}
