namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the category of a planetary gearbox.
/// </summary>
public enum GearboxPlanetaryCategory
{
	/// <summary> Any planetary gearbox category. </summary>
	Any,

	/// <summary> "Eco line" planetary gearbox category. </summary>
	Eco,

	/// <summary> "Precision line" planetary gearbox category. </summary>
	Precision,

	/// <summary> "Balanced line" planetary gearbox category. </summary>
	BalancedLine,
}
