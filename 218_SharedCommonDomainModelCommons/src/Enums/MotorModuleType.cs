namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the type of a motor module.
/// </summary>
public enum MotorModuleType
{
	/// <summary>
	/// Represents a single motor module.
	/// </summary>
	Single,

	/// <summary>
	/// Represents a double motor module.
	/// </summary>
	Double,
	DriveModuleMonitoring,

	// An internal motor module of a combi line module (140's MotorModuleEndpointAdapter).
	Combi,
}
