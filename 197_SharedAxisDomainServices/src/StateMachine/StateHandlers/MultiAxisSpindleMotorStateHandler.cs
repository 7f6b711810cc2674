/*
 * Handles spindle requests in the multi-axis installation, keeping whichever spindle variant was
 * requested and setting the gearbox to Without. SingleCabinet spindle requests are matched by
 * CentralCabinetSpindleMotorStateHandler instead, which maps both variants to SpindleComplete;
 * because the two match different installations, they never compete.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class MultiAxisSpindleMotorStateHandler : StateHandlerBase
{
    public MultiAxisSpindleMotorStateHandler(IFeatureToggleState featureToggleState) : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return requested.SelectedInstallation == SelectedInstallation.Multi
               && (requested.SelectedMotorSolution == SelectedMotorSolution.SpindleComplete
                   || requested.SelectedMotorSolution == SelectedMotorSolution.SpindleBuiltin)
            ;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(requested.SelectedMotorSolution)
            .WithGearbox(SelectedGearbox.Without)
            .Build();
    }
}
