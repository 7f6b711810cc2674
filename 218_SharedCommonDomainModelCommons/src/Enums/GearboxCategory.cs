namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the category of a gearbox.
/// </summary>
public enum GearboxCategory
{
	/// <summary> Planetary gearboxes are designed for smooth, reliable motion transmission. </summary>
	Planetary = 2,

	/// <summary> Standard gearboxes "SHA 2" combine high power transmission with low backlash. </summary>
	Standard = 3,

	/// <summary> Extra-low voltage servo-gearboxes "SHB" are only used in extra-low voltage applications. </summary>
	ExtraLowVoltageServo = 4,
	/// <summary> Worm, helical-worm, monorail and right-angle planetary gearbox types, kept apart from the standard ones. </summary>
	Worm = 5,
	/// <summary> Complete geared motor: the gearbox comes with the motor, so no gearbox is selected separately. </summary>
	Komplett = 6,
}
