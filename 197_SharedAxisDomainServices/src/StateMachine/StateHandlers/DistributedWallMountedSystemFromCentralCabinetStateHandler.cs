/*
 * Matches every switch from SingleCabinet to the distributed wall-mounted system installation,
 * with no check on the motor. StateMachine therefore lists it after the Alien and converter-duty
 * variants, so it takes only what they leave. It builds a wall-mounted modular installation with a
 * three-phase mains motor. For example, a Servo request comes back as ThreePhaseMainsMotor.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal sealed class DistributedWallMountedSystemFromCentralCabinetStateHandler : StateHandlerBase
{
    public DistributedWallMountedSystemFromCentralCabinetStateHandler(IFeatureToggleState featureToggleState)
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return InstallationHasBeenChanged(current, requested) &&
               current.SelectedInstallation == SelectedInstallation.SingleCabinet &&
               requested.SelectedInstallation == SelectedInstallation.SingleDistributedWallMountedSystem
            ;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithInstallation(SelectedInstallation.SingleDistributedWallMountedModular)
            .WithMotor(SelectedMotorSolution.ThreePhaseMainsMotor)
            .WithGearbox(
                x => x != SelectedGearbox.Without && x != SelectedGearbox.StandardDirect && x != SelectedGearbox.StandardAdapter,
                requested.SelectedGearbox,
                SelectedGearbox.Without
            )
            .Build();
    }
}
