/*
 * Creates, for a read-only axis, the details strategy paired with its IControllerStateMachine. The
 * IChangeObserver and both flags are fixed at creation.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorDetailsControllerStrategyFactory
{
    (ILinearMotorDetailsControllerStrategy controllerStrategy, IControllerStateMachine StateMachine) Create(
        IReadOnlyAxis axis, IChangeObserver changeObserver, bool considerOptions,
        bool useSelectedBaseTypeFromPersistence);
}
