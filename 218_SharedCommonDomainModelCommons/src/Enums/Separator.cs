namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the different types of separators.
/// </summary>
public enum Separator
{
	/// <summary>
	/// Comma is value 0, so an unset separator is a comma, not Empty.
	/// </summary>
	Comma,
	Hyphen,
	ForwardSlash,
	Backslash,
	Empty,
}
