/*
 * Catches a switch from SingleCabinet to the distributed wall-mounted system installation with a
 * converter-duty motor, and builds a wall-mounted modular installation that keeps that motor. It
 * is listed second in StateMachine, after the Alien variant and ahead of the general from-cabinet
 * handler, which would otherwise replace the motor with ThreePhaseMainsMotor.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal sealed class DistributedWallMountedSystemThreePhaseConverterFromCentralCabinetStateHandler : StateHandlerBase
{
    public DistributedWallMountedSystemThreePhaseConverterFromCentralCabinetStateHandler(IFeatureToggleState featureToggleState)
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return InstallationHasBeenChanged(current, requested) &&
               current.SelectedInstallation == SelectedInstallation.SingleCabinet &&
               requested.SelectedInstallation == SelectedInstallation.SingleDistributedWallMountedSystem &&
               requested.SelectedMotorSolution == SelectedMotorSolution.ThreePhaseConverterDuty
            ;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithInstallation(SelectedInstallation.SingleDistributedWallMountedModular)
            .WithMotor(SelectedMotorSolution.ThreePhaseConverterDuty)
            .WithGearbox(
                x => x != SelectedGearbox.Without && x != SelectedGearbox.StandardDirect,
                requested.SelectedGearbox,
                SelectedGearbox.Without
            )
            .Build();
    }
}
