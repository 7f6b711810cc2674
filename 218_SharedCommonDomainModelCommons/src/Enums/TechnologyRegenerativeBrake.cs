namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the regenerative brake technology.
/// </summary>
public enum TechnologyRegenerativeBrake
{
	/// <summary>
	/// Any is value 0 and the default when no brake technology is chosen.
	/// </summary>
	Any,
	FeedbackMainSupply,
	DissipateBrakeResistor,
}
