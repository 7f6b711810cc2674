namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the different types of rounding.
/// </summary>
public enum RoundingType
{
	/// <summary>
	/// None is value 0, the default when no rounding is chosen.
	/// </summary>
	None,
	LinearByJerk,
	LinearByTime,
}
