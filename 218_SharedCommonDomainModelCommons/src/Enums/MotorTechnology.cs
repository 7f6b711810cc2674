namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the motor technology.
/// </summary>
public enum MotorTechnology
{
	/// <summary>
	/// The technology is unknown.
	/// </summary>
	UNKNOWN,

	/// <summary>
	/// The technology is asynchronous.
	/// </summary>
	Asynchronous,

	/// <summary>
	/// The technology is synchron.
	/// </summary>
	Synchron,

	/// <summary>
	/// The technology is reluctance.
	/// </summary>
	Reluctance,

	// linear motor technology that 183's adapter-geared detail rows compare against
	LinearMotor,
}
