/*
 * Carries the values LinearDeraterFactory.CreateDerater hands to LinearMotorDerater: the vertical
 * and air-gap derating curves, the coolant temperature provider, the altitude, and the actual and
 * nominal air gaps.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class LinearDeraterFactoryInput
{
	public CurveData3D DeratingCurveVertical { get; }

	public ICoolantTemperatureProvider CoolantTemperatureProvider { get; }

	public int Altitude { get; }

	public CurveData2D DeratingCurveAirGap { get; }

	public double AirGap { get; }

	/// <summary>
	/// The derater divides AirGap by this value to get a percentage, so zero gives an infinite or
	/// NaN percentage.
	/// </summary>
	public double NominalAirGap { get; }

	/// <summary>
	/// Values are stored as given, with no null or range checks.
	/// </summary>
	public LinearDeraterFactoryInput(CurveData3D deratingCurveVertical, ICoolantTemperatureProvider coolantTemperatureProvider, int altitude, CurveData2D deratingCurveAirGap, double airGap, double nominalAirGap)
	{
		DeratingCurveVertical = deratingCurveVertical;
		CoolantTemperatureProvider = coolantTemperatureProvider;
		Altitude = altitude;
		DeratingCurveAirGap = deratingCurveAirGap;
		AirGap = airGap;
		NominalAirGap = nominalAirGap;
	}
}
