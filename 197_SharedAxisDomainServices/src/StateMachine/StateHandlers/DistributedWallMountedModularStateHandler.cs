/*
 * When the requested installation is distributed wall-mounted modular and the base's
 * InstallationHasBeenChanged check passes, resets the selection to a converter-duty motor with a
 * StandardDirect gearbox. It keeps the requested installation and discards the requested motor and
 * gearbox.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class DistributedWallMountedModularStateHandler : StateHandlerBase
{
    public DistributedWallMountedModularStateHandler(IFeatureToggleState featureToggleState) 
        : base(featureToggleState)
    {}

    public override bool CanHandle(State current, State requested)
    {
        return InstallationHasBeenChanged(current, requested)
               && requested.SelectedInstallation == SelectedInstallation.SingleDistributedWallMountedModular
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
