/*
 * Matches a motor change made while the current installation is distributed wall-mounted modular
 * and the requested installation is anything but Multi, including that same installation. Handle
 * calls no WithMotor, so only the gearbox is overridden, to Without. Multi is excluded here and
 * left to a later handler.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class AlienMotorFromDistributedWallMountedModularToSingleAxisStateHandler : StateHandlerBase
{
    public AlienMotorFromDistributedWallMountedModularToSingleAxisStateHandler(IFeatureToggleState featureToggleState) 
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return MotorSolutionHasBeenChanged(current, requested) &&
               current.SelectedInstallation == SelectedInstallation.SingleDistributedWallMountedModular &&
               requested.SelectedInstallation != SelectedInstallation.Multi;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithGearbox(SelectedGearbox.Without)
            .Build();
    }
}
