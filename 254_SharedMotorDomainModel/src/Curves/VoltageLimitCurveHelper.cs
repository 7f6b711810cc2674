/*
 * Caps a voltage limit curve at a maximum Y value. The input is returned unchanged when its
 * highest Y is already at or below the cap, or when no X is found for the cap.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Double = Siemens.Sizer.Significance.Compare.Double;
using System;
using System.Linq;

namespace Shared.Motor.DomainModel.Curves;

public static class VoltageLimitCurveHelper
{
	public static ICurve2DAccessor ClipVoltageLimitCurve(ICurve2DAccessor voltageLimitCurve, double maxValue)
	{
		ArgumentNullException.ThrowIfNull(voltageLimitCurve, nameof(voltageLimitCurve));
		if (Double.IsLowerOrEqual(voltageLimitCurve.GetMaxY(), maxValue))
		{
			return voltageLimitCurve;
		}

		var pointsVoltageLimit = voltageLimitCurve.GetPoints();

		// A two-point curve with equal X values is a vertical line. It is replaced by a vertical
		// line at the same X running from maxValue down to 0.
		if (pointsVoltageLimit.Count == 2 && Double.IsEqual(pointsVoltageLimit[0].X, pointsVoltageLimit[1].X))
		{
			var valuesX = new[] { pointsVoltageLimit[0].X, pointsVoltageLimit[0].X };
			var valuesY = new[] { maxValue, 0.0 };
			var curve2DNew = new Curve2D(2, valuesX, valuesY);

			return curve2DNew;
		}

		var (found, x) = voltageLimitCurve.GetXFromY(maxValue);

		if (found)
		{
			// Only the first X that the lookup returns is used as the cut point.
			var xForMaxValue = x[0];

			var (valuesX, valuesY) = MakePoints(voltageLimitCurve, maxValue, xForMaxValue);
			var pointCount = valuesX.Length;
			var curve2D = new Curve2D(pointCount, valuesX, valuesY);

			return curve2D;
		}

		return voltageLimitCurve;



		// Puts (xForMaxValue, maxValue) first, then every original point whose X is strictly
		// greater. Example: points (0,10), (5,8) and (10,0) with a cap of 9 and a cut point x0
		// between 0 and 5 give (x0,9), (5,8) and (10,0).
		static (double[] valuesX, double[] valuesY) MakePoints(ICurve2DAccessor voltageLimitCurve, double maxValue, double xForMaxValue)
		{
			var pointsX = voltageLimitCurve.GetPoints()
				.Where(voltageSegment => Double.IsGreater(voltageSegment.X, xForMaxValue))
				.ToList();

			var selectedPoints = new CurvePoint2D[pointsX.Count + 1];
			selectedPoints[0] = new CurvePoint2D(xForMaxValue, maxValue);

			for (int i = 1; i <= pointsX.Count; i++)
			{
				selectedPoints[i] = pointsX[i - 1];
			}

			var valuesX = new double[selectedPoints.Length];
			var valuesY = new double[selectedPoints.Length];

			for (int i = 0; i < selectedPoints.Length; i++)
			{
				valuesX[i] = selectedPoints[i].X;
				valuesY[i] = selectedPoints[i].Y;
			}

			return (valuesX, valuesY);
		}
	}
}
