namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Defines the different types of pause.
/// </summary>
public enum PauseType
{
	/// <summary>
	/// No pause.
	/// </summary>
	None,

	/// <summary>
	/// Pause with zero torque.
	/// </summary>
	TorqueOff,

	/// <summary>
	/// Active pause: The motor must generate a torque in order to hold the standstill position.
	/// </summary>
	Holding,

	/// <summary>
	/// Pause with motoring: The motor must generate a motor torque to hold the position.
	/// </summary>
	Motoring,
}
