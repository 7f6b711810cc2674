using System;

namespace Shared.Motor.DomainServices.FieldWeakeningCalculations;


/// <summary>
/// Voltage-limit entry speed from the equivalent circuit: speed = Umax / sqrt(ke² + (ωpole·L·iq)²).
/// </summary>
public class VoltageLimitProviderSyncWithoutCurve : IVoltageLimitProvider
{
	internal readonly double DcLinkVoltage;
	internal readonly double InductanceLongitudinal;   // [H]
	internal readonly double InductanceReactor;        // [H]
	internal readonly double VoltageConstant;          // [V/krpm/√3]
	internal readonly int PolePairs;

	public VoltageLimitProviderSyncWithoutCurve(double dcLinkVoltage, double inductanceLongitudinal, double inductanceReactor, double voltageConstant, int poles)
	{
		DcLinkVoltage = dcLinkVoltage;
		InductanceLongitudinal = inductanceLongitudinal * 1e-6;            // µH to H
		InductanceReactor = inductanceReactor * 1e-6;                      // µH to H
		VoltageConstant = voltageConstant / 60000.0;              // V/krpm/√3 to V·s (rad/s) (consistent units for Id and Iq)
		// Integer division: an odd pole count is rounded down.
		PolePairs = poles / 2;
	}

	public double? GetVoltageLimitEntrySpeed(double torque, double iq)
	{
		// Example: 600 V DC link gives 600 / √6 · 0.976 ≈ 239 V.
		double umax = DcLinkVoltage / Math.Sqrt(6.0) * 0.976;                // Max phase voltage including converter losses of 2.4%
		double ke = VoltageConstant * 60.0 / Math.Sqrt(3.0);                // µV/rpm/√3 to Bemf in V·s (rad/s)
		double omegaPole = PolePairs * 2.0 * Math.PI / 60.0;

		double totalInductance = InductanceLongitudinal + InductanceReactor;   // [H]

		// A larger iq raises the inductive drop, so the entry speed falls as the load current
		// grows.
		double denominator = Math.Sqrt(Math.Pow(ke, 2.0) + Math.Pow(omegaPole * totalInductance * iq, 2.0));  // [V·s/rad]
		return umax / denominator;
	}
}
