namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the type of coupling for a gearbox.
/// </summary>
public enum GearboxCoupling
{
	/// <summary> Direct means that the gearbox has a direct shaft connection with the motor. </summary>
	Direct,

	/// <summary> Flange means that the gearbox has a flange connection with the motor. </summary>
	Flange,

	// The name 180's motor uses.
	DirectCoupling = Direct
}
