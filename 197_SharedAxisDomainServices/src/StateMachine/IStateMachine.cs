/*
 * Contract that turns a requested State, given the current State, enabled tiles and modifiers,
 * into a ResultState.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;

namespace Shared.Axis.DomainServices.StateMachine;

public interface IStateMachine
{
    ResultState AvoidDeadEnds(State current, State requested, EnabledTiles currentEnabledTiles, AxisModifiers modifiers);
}
