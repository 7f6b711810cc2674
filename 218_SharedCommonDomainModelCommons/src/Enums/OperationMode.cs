namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Defines the possible operating modes of a axis.
/// </summary>
public enum OperationMode
{
	/// <summary>
	/// Indicates an undecided state where both motoring and regenerative are possible.
	/// </summary>
	Indecisive,

	/// <summary>
	/// Indicates that the axis is in motoring mode.
	/// </summary>
	Motoring,

	/// <summary>
	/// Indicates that the axis is in regenerative mode.
	/// </summary>
	Regenerative,
}
