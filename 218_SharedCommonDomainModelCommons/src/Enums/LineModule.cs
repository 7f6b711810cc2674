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

	// The kinds 140's line module and portfolio code tell apart: a single line module or a combi (line module with internal motor modules).
	Single,
	Combi,
}
