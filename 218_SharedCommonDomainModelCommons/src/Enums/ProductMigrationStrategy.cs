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
}
