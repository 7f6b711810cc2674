namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the motion control technology.
/// </summary>
public enum TechnologyMotionControl
{
	/// <summary>
	/// Any is value 0 and the default when no motion control is chosen.
	/// </summary>
	Any,
	DriveControllerEpos,
	PlcBased,
	NumericalControl,
}
