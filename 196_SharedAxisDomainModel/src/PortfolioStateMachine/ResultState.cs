/*
 * Pairs a portfolio State with the EnabledTiles available for it.
 */
namespace Shared.Axis.DomainModel.PortfolioStateMachine;

public record ResultState : State
{
    private readonly EnabledTiles _enabledTiles;

    public EnabledTiles EnabledTiles => _enabledTiles;

    public ResultState()
    {
        _enabledTiles = new EnabledTiles();
        return;
    }

    /// <summary>
    /// Keeps the given tiles instance by reference and copies only the gearbox, installation and
    /// motor solution selections from the given state.
    /// </summary>
    public ResultState(State state, EnabledTiles enabledTiles)
    {
        _enabledTiles = enabledTiles;
        SelectedGearbox = state.SelectedGearbox;
        SelectedInstallation = state.SelectedInstallation;
        SelectedMotorSolution = state.SelectedMotorSolution;
        return;
    }
}
