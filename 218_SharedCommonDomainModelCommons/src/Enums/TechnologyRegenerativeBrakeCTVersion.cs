namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the regenerative brake option of the CT version.
/// </summary>
public enum TechnologyRegenerativeBrakeCTVersion
{
	/// <summary>
	/// Any is 0, so Yes is 1 and No is 2. Do not treat the value as a bool.
	/// </summary>
	Any,
	Yes,
	No,
}
