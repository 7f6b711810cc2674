/*
 * Holds the current portfolio selections. IsInitialState can only be set from inside State and is
 * false unless a State initializer sets it.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainModel.PortfolioStateMachine;

public partial record State
{
    public SelectedInstallation SelectedInstallation { get; set; }

    public SelectedGearbox SelectedGearbox { get; set; }

    public SelectedMotorSolution SelectedMotorSolution { get; set; }

    public LineModule SelectedLineModule { get; set; }

    public bool IsInitialState { get; private set; }
}
