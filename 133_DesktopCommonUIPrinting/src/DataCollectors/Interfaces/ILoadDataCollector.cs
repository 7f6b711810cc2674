using System.Globalization;

using Desktop.Common.Infrastructure.Commons.Printing;

using Cyravex.Plugin;

namespace Desktop.Common.UI.Printing.DataCollectors.Interfaces;

/// <summary>
/// Contract for collecting load page data: the load chart, the load cycle table and the optional
/// parameters, each formatted for the given culture.
/// </summary>
public interface ILoadDataCollector : IDeviceDataCollector
{

    /// <summary>
    /// Get the chart data.
    /// </summary>
    ChartData GetChartData(IReadOnlyAccessor accessor, CultureInfo culture);

    /// <summary>
    /// Get the load cycle table data.
    /// </summary>
    PrintableTable<ILoadCycleDataRow> GetLoadCycleTableData(IReadOnlyAccessor accessor, CultureInfo culture);

    /// <summary>
    /// Get the optional data.
    /// </summary>
    PrintableTable<ParameterRow> GetOptionalData(IReadOnlyAccessor accessor, CultureInfo culture);
}
