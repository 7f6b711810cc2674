/*
 * Produces ChartData from an untyped data object and a common delta T.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public interface ICurveCreator
{
    ChartData GetChartData(object  data,
                           double commonDeltaTForCalculatedPowerData);
}
