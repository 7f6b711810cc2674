/*
 * Handles requests for a servo motor in a single cabinet or multi-axis installation, whatever the
 * current state. It passes the requested gearbox straight to WithGearbox with no rule, unlike the
 * converter-duty and mains-motor handlers, which filter it through a lambda.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class CentralCabinetMultiServoMotorStateHandler : StateHandlerBase
{
    public CentralCabinetMultiServoMotorStateHandler(IFeatureToggleState featureToggleState) 
        : base(featureToggleState)
    { 
    }

    public override bool CanHandle(State current, State requested)
    {
        return (requested.SelectedInstallation == SelectedInstallation.SingleCabinet
               || requested.SelectedInstallation == SelectedInstallation.Multi)
               && requested.SelectedMotorSolution == SelectedMotorSolution.Servo;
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
