/*
 * Immutable x/y pair that FieldDataCalculator.ChartValues produces for plotting.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.Core;

internal class ChartDataPoint
{
	public ChartDataPoint(double x, double y)
	{
		X = x;
		Y = y;
	}

	public double X { get; }
	public double Y { get; }
}
