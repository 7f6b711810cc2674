/*
 * Derates linear-motor curves and factors by air gap. The air gap, as a percentage of nominal, is
 * looked up on an air-gap curve to give a factor. That factor scales force and, above an edge
 * velocity, stretches velocity. The vertical factor also multiplies in the base class's factor
 * from the coolant temperature provider and altitude. DerateCurve applies the horizontal step
 * before the vertical one and rejects continuous curves.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class LinearMotorDerater : DeraterBase, IDerater
{
	private Curve2D DeratingCurveAirGap { get; }

	private double AirGapPercent { get; }

	public LinearMotorDerater(CurveData3D deratingCurveVertical, ICoolantTemperatureProvider tempProvider, int altitude, CurveData2D deratingCurveAirGap, double airGap, double nominalAirGap)
		: base(null, deratingCurveVertical, tempProvider, altitude)
	{
		DeratingCurveAirGap = new Curve2D(deratingCurveAirGap, 1.0, 1.0);
		// Example: airGap 1.5 with nominalAirGap 1.0 gives 150.
		AirGapPercent = airGap * 100.0 / nominalAirGap;
	}

	public double GetHorizontalDeratingFactor()
	{
		return GetAirGapDeratingFactor();
	}

	public double GetVerticalDeratingFactor()
	{
		double airGapDeratingFactor = GetAirGapDeratingFactor();
		double deratingFactorVertical = GetDeratingFactorVertical();
		return airGapDeratingFactor * deratingFactorVertical;
	}

	public Curve2D DerateCurve(Curve2D curve, double edgeX, bool isContinuous)
	{
		if (isContinuous)
		{
			// LinearMotorEnvironmentalAdjustments builds its continuous curve itself from the
			// vertical factor instead.
			throw new NoValidCurveException("Linear continuous curves cannot be derated by derater");
		}
		Curve2D horizontallyDeratedCurve = DerateCurveHorizontally(curve, edgeX);
		return DerateCurveVertically(horizontallyDeratedCurve);
	}

	private double GetAirGapDeratingFactor()
	{
		// Both the raw percentage and its three-significant-digit rounding go to the lookup; for
		// example, 123.456 rounds to 123.
		double roundedAirGapPercent = Siemens.Sizer.Significance.Significance.RoundToSigDigits(AirGapPercent, 3).Item1;
		DeratingCurveAirGap.TryGetYFromX(AirGapPercent, roundedAirGapPercent, out double deratingFactor);
		return deratingFactor;
	}

	internal Curve2D DerateCurveHorizontally(Curve2D curve, double edgeX)
	{
		double airGapDeratingFactor = GetAirGapDeratingFactor();
		double edgeVelocity = edgeX;
		double maxVelocity = curve.GetMaxX();
		Curve2D deratedCurve = new Curve2D();
		foreach (CurvePoint2D point in curve.GetPoints())
		{
			double deratingHelpFactor = GetDeratingHelpFactor(point.X, airGapDeratingFactor, edgeVelocity, maxVelocity);
			// Force is kept and velocity is divided by the help factor, so a factor below 1 pushes
			// velocities above the edge upward.
			deratedCurve.AddPoint(point.X / deratingHelpFactor, point.Y);
		}
		return deratedCurve;
	}

	internal Curve2D DerateCurveVertically(Curve2D curve)
	{
		double airGapDeratingFactor = GetAirGapDeratingFactor();
		Curve2D deratedCurve = new Curve2D();
		foreach (CurvePoint2D point in curve.GetPoints())
		{
			// Only the air-gap factor is used here, whereas GetVerticalDeratingFactor also
			// multiplies in the base factor.
			deratedCurve.AddPoint(point.X, point.Y * airGapDeratingFactor);
		}
		return deratedCurve;
	}

	private double GetDeratingHelpFactor(double velocity, double deratingFactor, double edgeVelocity, double maxVelocity)
	{
		// Points at or below the edge velocity keep their velocity. If edge equals max, no point
		// within the curve lies above it, so the denominator below is never zero.
		if (Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(velocity, edgeVelocity))
		{
			return 1.0;
		}
		// Ramps linearly from 1 at the edge to the factor at max. For example, factor 0.8, edge 2,
		// max 4 and velocity 3 give 0.9, so x becomes 3.33; velocity 4 gives 0.8, so x becomes 5.
		return 1.0 + (deratingFactor - 1.0) * (velocity - edgeVelocity) / (maxVelocity - edgeVelocity);
	}
}
