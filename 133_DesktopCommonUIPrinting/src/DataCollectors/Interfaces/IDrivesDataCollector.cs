using System.Globalization;

using Desktop.Common.Infrastructure.Commons.Printing;

using Cyravex.Plugin;

namespace Desktop.Common.UI.Printing.DataCollectors.Interfaces;

/// <summary>
/// Contract for collecting drive report page data. Every getter reads through a read-only accessor
/// and takes the culture used for formatting and translating its output.
/// </summary>
public interface IDrivesDataCollector : ICommonOverviewCollector
{

    /// <summary>
    /// Get the collected type description data.
    /// </summary>
    TypeDescriptionData GetTypeDescription(IReadOnlyAccessor accessor, CultureInfo culture);

    /// <summary>
    /// Get the collected article numbers.
    /// </summary>
    TableData GetArticleNumbers(IReadOnlyAccessor accessor, CultureInfo culture);

    /// <summary>
    /// Get the catalog data.
    /// </summary>
    CatalogData GetCatalogData(IReadOnlyAccessor accessor, CultureInfo culture);

    /// <summary>
    /// Get the utilization data.
    /// </summary>
    DataRowList<UtilizationDataRow> GetUtilizationData(IReadOnlyAccessor accessor, CultureInfo culture);

    /// <summary>
    /// Get the details and options data.
    /// </summary>
    DetailsAndOptionsData GetDetailsAndOptions(IReadOnlyAccessor accessor, CultureInfo culture);
}
