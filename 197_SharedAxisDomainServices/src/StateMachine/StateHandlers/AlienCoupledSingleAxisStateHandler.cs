/*
 * Claims every request for a coupled single axis with an alien motor, whatever the current state,
 * and answers with the Alien motor and no gearbox. StateMachine consults it after the servo
 * coupled-single-axis handlers, two of which exclude Alien, so those requests reach it.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class AlienCoupledSingleAxisStateHandler : StateHandlerBase
{
    public AlienCoupledSingleAxisStateHandler(IFeatureToggleState featureToggleState) 
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return requested.SelectedInstallation == SelectedInstallation.CoupledSingleAxis &&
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
