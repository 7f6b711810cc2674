/*
 * Matches a move away from the distributed wall-mounted modular installation to Multi or
 * SingleCabinet, but only while the current motor is one of three solutions, and resets the
 * gearbox to Without. CanHandle checks the current installation first, then the requested one,
 * then the current motor; any other combination returns false. Handle calls no WithMotor, so only
 * the gearbox is overridden.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class AlienMotorFromDistributedWallMountedModularToMultiOrCabinetAxisStateHandler : StateHandlerBase
{
    public AlienMotorFromDistributedWallMountedModularToMultiOrCabinetAxisStateHandler(IFeatureToggleState featureToggleState) 
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        if (current.SelectedInstallation == SelectedInstallation.SingleDistributedWallMountedModular)
        {
            if (requested.SelectedInstallation == SelectedInstallation.Multi ||
                requested.SelectedInstallation == SelectedInstallation.SingleCabinet)
            {
                return MotorStatesMatch(current);
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the current motor, not the requested one, so current Alien with requested Servo still
    /// matches.
    /// </summary>
    private static bool MotorStatesMatch(State current)
    {
        return current.SelectedMotorSolution == SelectedMotorSolution.ThreePhaseConverterDuty ||
               current.SelectedMotorSolution == SelectedMotorSolution.ThreePhaseMainsMotor ||
               current.SelectedMotorSolution == SelectedMotorSolution.Alien;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithGearbox(SelectedGearbox.Without)
            .Build();
    }
}
