/*
 * Defines two shared preset states with identical selections: single cabinet, no gearbox and a
 * three-phase mains motor, with the line module marked irrelevant. They differ only in
 * IsInitialState. Its setter is private, so these initializers inside State are among the few
 * places that can set it.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainModel.PortfolioStateMachine;

public partial record State
{
    /// <summary>
    /// Each access returns the same instance, created once when the type is initialized.
    /// </summary>
    public static State DefaultState { get; } = new State
    {
        SelectedInstallation = SelectedInstallation.SingleCabinet,
        SelectedGearbox = SelectedGearbox.Without,
        SelectedMotorSolution = SelectedMotorSolution.ThreePhaseMainsMotor,
        SelectedLineModule = LineModule.Irrelevant,
        IsInitialState = false
    };
    
    public static State InitialCallState { get; } = new State
    {
        SelectedInstallation = SelectedInstallation.SingleCabinet,
        SelectedGearbox = SelectedGearbox.Without,
        SelectedMotorSolution = SelectedMotorSolution.ThreePhaseMainsMotor,
        SelectedLineModule = LineModule.Irrelevant,
        IsInitialState = true
    };
}
