namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the migration strategy of a product.
/// </summary>
public enum ProductMigrationStrategy
{
	/// <summary>
	/// UNKNOWN is value 0, the value of any field left unset.
	/// </summary>
	UNKNOWN,
	Simple,
	SimpleWithSeriesSelection,
	// Migration that forces a firmware change (141's frequency converter migrator passes it on).
	ForceMigrationFirmware,
}
