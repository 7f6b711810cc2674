/*
 * On a change to the distributed wall-mounted system installation that the from-cabinet handlers
 * listed earlier did not match, resets to a converter-duty motor with a StandardDirect gearbox.
 * Unlike those handlers, it keeps the requested installation instead of switching it to the
 * modular kind.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class DistributedWallMountedSystemStateHandler : StateHandlerBase
{
    public DistributedWallMountedSystemStateHandler(IFeatureToggleState featureToggleState) : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return InstallationHasBeenChanged(current, requested)
               && requested.SelectedInstallation == SelectedInstallation.SingleDistributedWallMountedSystem
            ;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.ThreePhaseConverterDuty)
            .WithGearbox(SelectedGearbox.StandardDirect)
            .Build();
    }
}
