using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Cyravex.Plugin;

namespace Desktop.Common.UI.Printing.OverrideProviders;

/// <summary>
/// This provider overrides the report provider for group templates.
/// </summary>
public class SizerGroupOverrideProvider : OverrideProvider
{
    /// <summary>
    /// Gets a <see cref="BuiltInReportProvider"/> which will be overridden by this provider.
    /// </summary>
    /// <value>The provider.</value>
    public override BuiltInReportProvider Provider => BuiltInReportProvider.GroupProperties;

    /// <inheritdoc />
    public override bool CanPrint(IEnumerable<IReadOnlyAccessor> sources)
    {
        // Always refusing to print hides the built-in group report that this provider overrides.
        return false;
    }

    /// <inheritdoc />
    public override Task<IEnumerable<IReportResult>> GetPrintData(
        IEnumerable<IReadOnlyAccessor> sources,
        CultureInfo culture,
        CancellationToken token)
    {
        // The task is never started, so it must not be awaited; CanPrint returning false keeps it
        // from being requested.
        return new Task<IEnumerable<IReportResult>>(() => null);
    }
}
