/*
 * Catches a switch from SingleCabinet to the distributed wall-mounted system installation with an
 * alien motor. It builds a wall-mounted modular installation with Alien and no gearbox. It is the
 * first of three from-cabinet handlers in StateMachine, placed there because
 * DistributedWallMountedSystemFromCentralCabinetStateHandler would also match this request and
 * would set ThreePhaseMainsMotor.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal sealed class DistributedWallMountedSystemAlienFromCentralCabinetStateHandler : StateHandlerBase
{
    public DistributedWallMountedSystemAlienFromCentralCabinetStateHandler(IFeatureToggleState featureToggleState)
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return InstallationHasBeenChanged(current, requested) &&
               current.SelectedInstallation == SelectedInstallation.SingleCabinet &&
               requested.SelectedInstallation == SelectedInstallation.SingleDistributedWallMountedSystem &&
               requested.SelectedMotorSolution == SelectedMotorSolution.Alien
            ;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithInstallation(SelectedInstallation.SingleDistributedWallMountedModular)
            .WithMotor(SelectedMotorSolution.Alien)
            .WithGearbox(SelectedGearbox.Without)
            .Build();
    }
}
