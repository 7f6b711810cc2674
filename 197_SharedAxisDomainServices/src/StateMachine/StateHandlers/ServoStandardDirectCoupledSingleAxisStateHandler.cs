/*
 * Accepts a coupled single axis request with a standard direct gearbox whose motor solution is
 * anything but Servo. It answers with a result state built from that request, with the motor set
 * to Servo and the gearbox kept as StandardDirect. The current state is not consulted.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class ServoStandardDirectCoupledSingleAxisStateHandler : StateHandlerBase
{
    public ServoStandardDirectCoupledSingleAxisStateHandler(IFeatureToggleState featureToggleState)
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return requested.SelectedInstallation == SelectedInstallation.CoupledSingleAxis
        && requested.SelectedMotorSolution != SelectedMotorSolution.Servo
            && requested.SelectedGearbox == SelectedGearbox.StandardDirect;
    }
    
    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.Servo)
            .WithGearbox(SelectedGearbox.StandardDirect)
            .Build();
    }
}
