namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Describes the line module type.
/// </summary>
public enum LineModule
{
	/// <summary>
	/// Irrelevant is value 0 and therefore the default of an unset field.
	/// </summary>
	Irrelevant,
	Active,
	Smart,
	Basic,
}
