namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the movement type.
/// </summary>
public enum MovementType
{
	/// <summary>
	/// Ramp-up movement.
	/// </summary>
	RampUp,

	/// <summary>
	/// Constant movement.
	/// </summary>
	Constant,

	/// <summary>
	/// Ramp-down movement.
	/// </summary>
	RampDown,

	/// <summary>
	/// Pause time movement.
	/// </summary>
	PauseTime,
}
