/*
 * Names the standard supply systems by voltage, phases and frequency, or DC, numbered implicitly
 * from zero in declaration order.
 */
namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Represents the standard supply systems.
/// </summary>
public enum StandardSupplySystem
{
	/// <summary>
	/// Takes 0, so a default StandardSupplySystem is UNKNOWN.
	/// </summary>
	UNKNOWN,
	StdSupplySystem__230V_1AC_50Hz,
	StdSupplySystem__230V_3AC_50Hz,
	StdSupplySystem__380V_3AC_50Hz,
	StdSupplySystem__400V_3AC_50Hz,
	StdSupplySystem__415V_3AC_50Hz,
	StdSupplySystem__500V_3AC_50Hz,
	StdSupplySystem__690V_3AC_50Hz,
	StdSupplySystem__240V_1AC_60Hz,
	StdSupplySystem__240V_3AC_60Hz,
	StdSupplySystem__380V_3AC_60Hz,
	StdSupplySystem__400V_3AC_60Hz,
	StdSupplySystem__440V_3AC_60Hz,
	StdSupplySystem__460V_3AC_60Hz,
	StdSupplySystem__480V_3AC_60Hz,
	StdSupplySystem__600V_3AC_60Hz,
	StdSupplySystem__690V_3AC_60Hz,
	StdSupplySystem__24V_DC,
	StdSupplySystem__48V_DC,
	/// <summary>
	/// Placed after the DC entries with value 19; moving it among the 50 Hz entries would renumber
	/// it and every member after its new position.
	/// </summary>
	StdSupplySystem__480V_3AC_50Hz,
}
