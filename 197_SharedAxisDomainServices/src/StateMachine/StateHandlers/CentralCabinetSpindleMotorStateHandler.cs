/*
 * Handles spindle requests, of either variant, in the SingleCabinet installation only, and sets
 * the gearbox to Without.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class CentralCabinetSpindleMotorStateHandler : StateHandlerBase
{
    public CentralCabinetSpindleMotorStateHandler(IFeatureToggleState featureToggleState) : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return requested.SelectedInstallation == SelectedInstallation.SingleCabinet
               && (requested.SelectedMotorSolution == SelectedMotorSolution.SpindleComplete
                   || requested.SelectedMotorSolution == SelectedMotorSolution.SpindleBuiltin)
            ;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.SpindleComplete)
            .WithGearbox(SelectedGearbox.Without)
            .Build();
    }
}
