namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the voltage level of a supply system.
/// </summary>
public enum SupplySystemVoltageLevel
{
	/// <summary>
	/// LowVoltage is value 0 and so the default level.
	/// </summary>
	LowVoltage,
	ExtraLowVoltage,
}
