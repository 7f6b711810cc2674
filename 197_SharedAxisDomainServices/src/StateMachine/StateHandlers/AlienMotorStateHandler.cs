/*
 * Matches any request that changes the motor solution to Alien, whatever the installation, and
 * sets the gearbox to Without. In StateMachine it sits after AlienCoupledSingleAxisStateHandler,
 * so a coupled-single-axis Alien request is taken by that handler when it is enabled.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal sealed class AlienMotorStateHandler : StateHandlerBase
{
    public AlienMotorStateHandler(IFeatureToggleState featureToggleState) : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return MotorSolutionHasBeenChanged(current, requested) &&
               requested.SelectedMotorSolution == SelectedMotorSolution.Alien
            ;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithGearbox(SelectedGearbox.Without)
            .Build();
    }
}
