/*
 * Groups the persisted result-portfolio state: drive type, installation, mounting, motor solution,
 * gearbox and line module, each required, with record equality comparing them member by member.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public sealed record PersistedResultPortfolioState
{
    public required PersistedAxisDriveType AxisDriveType { get; init; }
    public required PersistedInstallation Installation { get; init; }
    public required PersistedFcMounting Mounting { get; init; }
    public required PersistedMotorSolution MotorSolution { get; init; }
    public required PersistedGearboxPortfolio Gearbox { get; init; }
    public required PersistedLineModule LineModule { get; init; }
}
