using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Cyravex.Plugin;

namespace Desktop.Common.UI.Printing.OverrideProviders;

/// <summary>
///     This provider overrides the report provider for MLFB-Templates.
/// </summary>
public class SizerDeviceOverrideProvider : OverrideProvider
{
    /// <summary>
    /// Gets a <see cref="BuiltInReportProvider"/> which will be overridden by this provider.
    /// </summary>
    /// <value>The provider.</value>
    public override BuiltInReportProvider Provider => BuiltInReportProvider.DeviceProperties;

    /// <inheritdoc />
    public override bool CanPrint(IEnumerable<IReadOnlyAccessor> sources)
    {
        // Always refusing to print hides the built-in device report that this provider overrides.
        return false;
    }

    /// <inheritdoc />
    public override Task<IEnumerable<IReportResult>> GetPrintData(
        IEnumerable<IReadOnlyAccessor> sources,
        CultureInfo culture,
        CancellationToken token)
    {
        // The task is created but never started, so awaiting it would not complete; callers rely
        // on CanPrint returning false and never requesting data.
        return new Task<IEnumerable<IReportResult>>(() => null);
    }
}
