namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Enum representing the input type.
/// </summary>
/// <remarks>
/// The values of this enum are parsed by the server
/// and must therefore not be changed!
/// </remarks>
public enum InputType
{
	/// <summary>
	/// The server parses these names, so renaming or reordering members breaks parsing.
	/// </summary>
	Power,
	Torque,
}
