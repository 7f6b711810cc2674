/*
 * Handles requests for a three-phase converter-duty motor in a single cabinet or multi-axis
 * installation, whatever the current state and whether or not anything changed. Handle restates
 * the motor and builds the gearbox from a rule instead of a fixed value.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class CentralCabinetMultiConverterMotorStateHandler : StateHandlerBase
{
    public CentralCabinetMultiConverterMotorStateHandler(IFeatureToggleState featureToggleState) : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return (requested.SelectedInstallation == SelectedInstallation.SingleCabinet ||
               requested.SelectedInstallation == SelectedInstallation.Multi) &&
               requested.SelectedMotorSolution == SelectedMotorSolution.ThreePhaseConverterDuty
            ;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.ThreePhaseConverterDuty)
            .WithGearbox(
                   x => x != SelectedGearbox.Without && x != SelectedGearbox.StandardDirect,
                   requested.SelectedGearbox,
                    SelectedGearbox.Without
                )
            .Build();
    }
}
