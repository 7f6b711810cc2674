namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the category of a terminal module.
/// </summary>
public enum TerminalModuleCategory
{
	/// <summary>
	/// None is value 0, the default when no category applies.
	/// </summary>
	None,
	Safety,
	HighPerformance,
	Standard,
}
