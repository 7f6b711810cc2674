/*
 * Declares the contract for turning arbitrary data and a header id into chart data.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Load.Infrastructure;

public interface ILoadCycleCurveCreator {
    ChartData GetChartData(object data, string headerId);
}
