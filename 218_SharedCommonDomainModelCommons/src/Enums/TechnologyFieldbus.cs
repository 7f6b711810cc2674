namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the fieldbus technology.
/// </summary>
public enum TechnologyFieldbus
{
	/// <summary>
	/// Any is value 0 and the default when no fieldbus is chosen.
	/// </summary>
	Any,
	Profinet,
	Profibus_dp,
	AS_i,
	USS_Modbus_RTU,
	IoControlled,
	CanOpen,
	EtherCat,
}
