/*
 * Handles requests for a three-phase mains motor in a single cabinet or multi-axis installation,
 * whatever the current state. Handle restates the motor and builds the gearbox from a rule, with
 * Without passed as the third argument.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class CentralCabinetMultiLineMotorStateHandler : StateHandlerBase
{
    public CentralCabinetMultiLineMotorStateHandler(IFeatureToggleState featureToggleState) : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return (requested.SelectedInstallation == SelectedInstallation.SingleCabinet
               || requested.SelectedInstallation == SelectedInstallation.Multi)
               && requested.SelectedMotorSolution == SelectedMotorSolution.ThreePhaseMainsMotor;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.ThreePhaseMainsMotor)
            .WithGearbox(
                x => x != SelectedGearbox.Without && x != SelectedGearbox.StandardDirect && x != SelectedGearbox.StandardAdapter,
                requested.SelectedGearbox,
                SelectedGearbox.Without
            )
            .Build();
    }
}
