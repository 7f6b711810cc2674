using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

/// <summary>
/// Line motors in a central cabinet or multi-axis setup exclude no gearbox, the integrated clutch
/// gearbox and the simple left angle gearbox.
/// </summary>
internal class CentralCabinetMultiLineMotorStateHandler : StateHandlerBase
{
    public CentralCabinetMultiLineMotorStateHandler(IFeatureToggleState featureToggleState) : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return (requested.SelectedInstallation == SelectedInstallation.CentralCabinet
               || requested.SelectedInstallation == SelectedInstallation.MultiAxis)
               && requested.SelectedMotorSolution == SelectedMotorSolution.LineMotor;
    }

    public override ResultState Handle(State requested)
    {
        // A gearbox outside the allowed set falls back to NoGearbox.
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.LineMotor)
            .WithGearbox(
                x => x != SelectedGearbox.NoGearbox && x != SelectedGearbox.GearBoxWithIntegratedClutch && x != SelectedGearbox.SimpleLeftAngleGearbox,
                requested.SelectedGearbox,
                SelectedGearbox.NoGearbox
            )
            .Build();
    }
}
