/*
 * Derater that leaves everything unchanged: both factors are 1.0, and DerateCurve returns the
 * curve it was given.
 */
using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class EmptyDerater : IDerater
{
	public double GetHorizontalDeratingFactor()
	{
		return 1.0;
	}

	public double GetVerticalDeratingFactor()
	{
		return 1.0;
	}

	public Curve2D DerateCurve(Curve2D curve, double edgeX, bool isContinuous)
	{
		return curve;
	}
}
