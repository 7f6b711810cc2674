/*
 * Contract whose Create returns, for a read-only axis and a change observer, a ramp-up strategy
 * paired with a controller state machine.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Common.UI.Backend.Controller.RampUp;

public interface IRampUpControllerStrategyFactory
{
    (IRampUpControllerStrategy, IControllerStateMachine) Create(IReadOnlyAxis axis, IChangeObserver changeObserver);
}
