/*
 * Accepts any request other than DefaultState while the current state is InitialCallState, and
 * returns a result state built from the request with nothing overridden.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class StateFromProjectHandler : StateHandlerBase
{
    public StateFromProjectHandler(IFeatureToggleState featureToggleState)
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return current == State.InitialCallState && requested != State.DefaultState;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder.CreateNew(requested).Build();
    }
}
