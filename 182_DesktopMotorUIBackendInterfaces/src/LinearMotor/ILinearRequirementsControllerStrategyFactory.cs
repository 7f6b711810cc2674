/*
 * Linear counterpart of IRequirementsControllerStrategyFactory. For a read-only axis it returns a
 * GetLinearApplicationRequirementsResult strategy and its state machine as one tuple.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearRequirementsControllerStrategyFactory
{
    (IControllerStrategyResult<GetLinearApplicationRequirementsResult> findOrderNumberStrategy,
        IControllerStateMachine findOrderNumberStateMachine) Create(IReadOnlyAxis axis);
}
