namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the installation type in the portfolio.
/// </summary>
public enum PortfolioInstallation
{
	/// <summary>
	/// CentralCabinetMounted is value 0 and so the default of an unset field.
	/// </summary>
	CentralCabinetMounted,
	DecentralDistributedSingleAxis,
	AnyForMigration,
	// Read by Desktop.Common.Infrastructure.Commons.PortfolioSelectionConsequences (drive systems).
	IndustrialCabinet,
}
