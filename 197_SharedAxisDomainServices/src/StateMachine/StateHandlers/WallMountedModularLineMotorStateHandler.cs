/*
 * Acts when the installation is unchanged and currently SingleDistributedWallMountedModular, and
 * the motor solution switches to ThreePhaseMainsMotor.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class WallMountedModularLineMotorStateHandler : StateHandlerBase
{
    public WallMountedModularLineMotorStateHandler(IFeatureToggleState featureToggleState)
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return InstallationHasBeenChanged(current, requested) == false
            && MotorSolutionHasBeenChanged(current, requested)
            && requested.SelectedMotorSolution == SelectedMotorSolution.ThreePhaseMainsMotor
            && current.SelectedInstallation == SelectedInstallation.SingleDistributedWallMountedModular;
    }

    public override ResultState Handle(State requested)
    {
        // Takes the motor from the request, which CanHandle has already limited to
        // ThreePhaseMainsMotor. The gearbox condition rejects StandardDirect and Without, with the
        // requested gearbox and Without as the candidate values.
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(requested.SelectedMotorSolution)
            .WithGearbox(x => x != SelectedGearbox.StandardDirect && x != SelectedGearbox.StandardDirect && x != SelectedGearbox.Without, requested.SelectedGearbox,
                SelectedGearbox.Without)
            .Build();
    }
}
