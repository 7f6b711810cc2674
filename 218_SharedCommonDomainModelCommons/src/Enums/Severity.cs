namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Enum representing the severity.
/// </summary>
public enum Severity
{
	/// <summary>
	/// Informational severity.
	/// </summary>
	Info = 1,

	/// <summary>
	/// Warning severity. This does not prevent further calculations, but the result should be reviewed by the user.
	/// </summary>
	Warning = 2,

	/// <summary>
	/// Error severity. This prevents further calculations and requires user intervention.
	/// </summary>
	Error = 3,
}
