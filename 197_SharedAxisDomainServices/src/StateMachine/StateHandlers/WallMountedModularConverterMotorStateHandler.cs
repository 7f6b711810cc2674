/*
 * Acts when the installation is unchanged and currently SingleDistributedWallMountedModular, and
 * the motor solution switches to ThreePhaseConverterDuty.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class WallMountedModularConverterMotorStateHandler : StateHandlerBase
{
    public WallMountedModularConverterMotorStateHandler(IFeatureToggleState featureToggleState)
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return InstallationHasBeenChanged(current, requested) == false
            && MotorSolutionHasBeenChanged(current, requested)
            && requested.SelectedMotorSolution == SelectedMotorSolution.ThreePhaseConverterDuty
            && current.SelectedInstallation == SelectedInstallation.SingleDistributedWallMountedModular;
    }

    public override ResultState Handle(State requested)
    {
        // Sets the motor explicitly and passes WithGearbox a condition that rejects StandardDirect
        // and Without, with the requested gearbox and Without as the candidate values. For
        // example, a request with StandardDirect fails the condition, while any other specific
        // gearbox passes it.
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.ThreePhaseConverterDuty)
            .WithGearbox(x => x != SelectedGearbox.StandardDirect && x != SelectedGearbox.Without, requested.SelectedGearbox,
                SelectedGearbox.Without)
            .Build();
    }
}
