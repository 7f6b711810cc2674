using System.Globalization;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Cyravex.Plugin;

namespace Desktop.Common.UI.Printing.CollectorStrategies;

/// <summary>
/// Common interface used by report data collection strategies
/// </summary>
public interface IReportDataCollectorStrategy
{
    /// <summary>
    /// Data collector instance used by the strategy to retrieve collected device data
    /// </summary>
    IBaseDataCollector DataCollector { get; }

    /// <summary>
    /// Collects and returns report data from the <see cref="DataCollector">Data collector</see>
    /// </summary>
    /// <param name="accessor">readonly instance of a device</param>
    /// <param name="culture">currently used culture for the UI</param>
    /// <returns>an object containing report data, which can be passed to the report template</returns>
    IReportObject CollectReportData(IReadOnlyAccessor accessor, CultureInfo culture);
}
