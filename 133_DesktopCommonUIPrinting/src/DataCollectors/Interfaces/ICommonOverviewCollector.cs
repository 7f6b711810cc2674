using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.UI.Printing.DataCollectors.Interfaces;

/// <summary>
/// Interface providing common report data collection for selectable devices and device groups
/// </summary>
public interface ICommonOverviewCollector : IBaseDataCollector
{
    /// <summary>
    /// Retrieves collected operational condition data from <see cref="IReadOnlyAccessor" /> entity.
    /// </summary>
    /// <returns>Operating conditions data</returns>
    TableData GetOperatingConditions(IReadOnlyAccessor accessor, CultureInfo culture);
}
