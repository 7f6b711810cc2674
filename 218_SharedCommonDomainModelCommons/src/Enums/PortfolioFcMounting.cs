namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the mounting of a frequency converter in the portfolio.
/// </summary>
public enum PortfolioFcMounting
{
	/// <summary>
	/// Irrelevant is value 3, not 0, so a default-initialized field reads as MotorMountedSystem.
	/// </summary>
	MotorMountedSystem,
	WallMountedSystem,
	WallMounted,
	Irrelevant,
	// Read by Desktop.Common.Infrastructure.Commons.PortfolioSelectionConsequences (drive systems).
	DINrail,
	Undefined,
	// Overload-class mountings the group drive limits are not checked for (197 ValidateMaxParallelMotors*).
	Common,
	HighOverload,
	// Cabinet and extended-enclosure mountings that 125's migration from 2024_12 derives from a drive system's inverter mounting.
	FcMounting_CabinetMounting,
	FcMounting_ExtendedEnclosure,
}
