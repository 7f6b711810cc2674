/*
 * Handles requests for a linear motor in a single cabinet or multi-axis installation, whatever the
 * current state, and returns Linear with the gearbox set to Without. The requested gearbox is
 * ignored, so a request carrying StandardAdapter is given Without through WithGearbox.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class CentralCabinetMultiLinearMotorStateHandler : StateHandlerBase
{
    public CentralCabinetMultiLinearMotorStateHandler(IFeatureToggleState featureToggleState) : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return (requested.SelectedInstallation == SelectedInstallation.SingleCabinet 
                || requested.SelectedInstallation == SelectedInstallation.Multi) 
               && requested.SelectedMotorSolution == SelectedMotorSolution.Linear;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.Linear)
            .WithGearbox(SelectedGearbox.Without)
            .Build();
    }
}
