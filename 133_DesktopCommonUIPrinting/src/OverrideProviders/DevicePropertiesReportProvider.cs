using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
// using Desktop.Common.Infrastructure.Commons.Model; -- no part declares this namespace and no type from it is used here
using Desktop.Common.Infrastructure.PrintingModule;
// using Desktop.Common.UI.Printing.CollectorStrategies.Device; -- no part declares this namespace and no type from it is used here
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Common.UI.Printing.OverrideProviders;

/// <summary>
/// Provides <see langword="abstract"/> functionality for devices in an <see cref="IReportProvider"/> and its DataCollector strategy.
/// </summary>
public abstract class DevicePropertiesReportProvider : SizerBaseReportProvider
{
    /// <summary>
    /// Get printables from the provided sources.
    /// </summary>
    /// <param name="sources"> List of <see cref="IReadOnlyAccessor"/>. </param>
    /// <returns> The list of <see cref="IReadOnlyAccessor"/>. </returns>
    public override IEnumerable<IReadOnlyAccessor> GetPrintables(IEnumerable<IReadOnlyAccessor> sources)
    {
        // Only devices whose type id string equals this provider's TypeId are printable; the Guid
        // is formatted with ToString(), so the stored id must use the same default lowercase
        // hyphenated format.
        return sources.OfType<IReadOnlyDevice>()
            .Where(d => d.DeviceType.DeviceTypeId == TypeId.ToString());
    }

    /// <summary>
    /// Create results.
    /// </summary>
    /// <param name="sources"> List of <see cref="IReadOnlyAccessor"/> devices. </param>
    /// <param name="culture"> Culture of the report. </param>
    /// <returns> The list of results. </returns>
    public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture)
    {
        var result = new List<IReportResult>();
        var printables = GetPrintables(sources);

        // An InvalidCastException from any device discards every result already collected, so the
        // report is either complete or empty.
        try
        {
            foreach (var s in printables)
            {
                // Each device is collected on its own and yields one result whose source list
                // holds just that device.
                var reportObject = Collector.CollectReportData(s, culture);
                result.Add(new PrintReportResult(reportObject, ContentName, new[] { s }, TemplatePath));
            }
        }
        catch (InvalidCastException)
        {
            return new List<IReportResult>();
        }

        return result;
    }
}
