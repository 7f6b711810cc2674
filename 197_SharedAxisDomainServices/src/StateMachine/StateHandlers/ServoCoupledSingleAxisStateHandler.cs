/*
 * For a coupled single axis request with any non-alien motor and any gearbox except
 * StandardDirect, sets the motor to Servo and keeps the requested gearbox. For example, a request
 * for ThreePhaseMainsMotor with Without comes back as Servo with Without, while any request with
 * StandardDirect is not matched here.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class ServoCoupledSingleAxisStateHandler : StateHandlerBase
{
    public ServoCoupledSingleAxisStateHandler(IFeatureToggleState featureToggleState) : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return requested.SelectedInstallation == SelectedInstallation.CoupledSingleAxis &&
               requested.SelectedMotorSolution != SelectedMotorSolution.Alien && 
               requested.SelectedGearbox != SelectedGearbox.StandardDirect;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.Servo)
            .WithGearbox(requested.SelectedGearbox)
            .Build();
    }
}
