/*
 * Matches any request with an alien motor outside the coupled single axis installation, with no
 * check on the current state or on any change, and returns Alien with no gearbox. As the last
 * entry in StateMachine, it catches the Alien requests that no earlier enabled handler took.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class FromAlienMotorCoupledSingleAxisStateHandler : StateHandlerBase
{
    public FromAlienMotorCoupledSingleAxisStateHandler(IFeatureToggleState featureToggleState) 
        : base(featureToggleState) 
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return requested.SelectedInstallation != SelectedInstallation.CoupledSingleAxis &&
               requested.SelectedMotorSolution == SelectedMotorSolution.Alien;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.Alien)
            .WithGearbox(SelectedGearbox.Without)
            .Build();
    }
}
