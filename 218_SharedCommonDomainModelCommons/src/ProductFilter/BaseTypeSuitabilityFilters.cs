namespace Shared.Common.DomainModel.Commons.ProductFilter;

/// <summary>
/// Base types filter for display filter names.
/// </summary>
public enum BaseTypeSuitabilityFilters
{
	/// <summary>
	/// Suitables is value 0, the default filter when none is chosen.
	/// </summary>
	Suitables,
	NonSuitables,
}
