namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Enum representing the net speed.
/// </summary>
public enum Speed
{
	/// <summary>
	/// None is value 0, the default when no network speed is given.
	/// </summary>
	None,
	Megabit,
	Gigabit,

	// The name 180's motor endpoint uses.
	Mbit100 = Megabit
}
