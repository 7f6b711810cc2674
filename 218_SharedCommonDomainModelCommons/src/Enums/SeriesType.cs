namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Enum representing the product type.
/// </summary>
public enum SeriesType
{
	/// <summary>
	/// The names match LineModuleProductType, but this is a separate type that needs an explicit
	/// conversion.
	/// </summary>
	S120,
	S220,
}
