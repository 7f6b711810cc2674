using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Desktop.Common.UI.Printing.CollectorStrategies;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Common.UI.Printing.OverrideProviders;

/// <summary>
/// Provides <see langword="abstract"/> functionality for all sizer-specific implementations of an <see cref="IReportProvider"/>.
/// </summary>
public abstract class SizerBaseReportProvider : ReportProvider
{
    /// <summary>
    /// Gets the template path for the report.
    /// </summary>
    /// <value>The template path.</value>
    public abstract string TemplatePath { get; }

    /// <summary>
    /// Gets the name of the content.
    /// </summary>
    /// <value>
    /// The name of the content.
    /// </value>
    public abstract string ContentName { get; }

    /// <summary>
    /// Gets or sets the IOC instance resolver.
    /// </summary>
    /// <value>The IOC instance resolver.</value>
    public IInstanceProvider Resolver { get; set; }

    /// <summary>
    /// Gets or sets the status calculation service.
    /// </summary>
    /// <value>The status calculation service.</value>
    public IStatusCalculationService StatusCalculationService { get; set; }

    /// <summary>
    /// Gets or sets the Data Collector.
    /// </summary>
    /// <value>The Data Collector.</value>
    public IReportDataCollectorStrategy Collector { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether article text logging is enabled.
    /// </summary>
    /// <value><see langword="true"/> if article text logging is enabled; otherwise, <see langword="false"/>.</value>
    public bool IsArticleTextLoggingEnabled { get; set; }

    /// <summary>
    /// Identifies the unique Guid for this provider.
    /// </summary>
    /// <value>The Guid.</value>
    public abstract Guid TypeId { get; }

    /// <summary>
    /// Get printables from the provided sources.
    /// </summary>
    /// <param name="sources"> List of <see cref="IReadOnlyAccessor"/>. </param>
    /// <returns> The list of <see cref="IReadOnlyAccessor"/>. </returns>
    public abstract IEnumerable<IReadOnlyAccessor> GetPrintables(IEnumerable<IReadOnlyAccessor> sources);

    /// <summary>
    /// Initializes the provider.
    /// </summary>
    public abstract void Initialize();

    /// <summary>
    /// Create results.
    /// </summary>
    /// <param name="sources"> List of <see cref="IReadOnlyAccessor"/> devices. </param>
    /// <param name="culture"> Culture of the report. </param>
    /// <returns> The list of results. </returns>
    public abstract IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture);

    /// <inheritdoc />
    public override bool CanPrint(IEnumerable<IReadOnlyAccessor> sources)
    {
        // A report can be printed when at least one source passes the subclass filter; an empty or
        // fully filtered source list disables printing.
        var printables = GetPrintables(sources);
        return printables.Any();
    }

    /// <inheritdoc />
    public override Task<IEnumerable<IReportResult>> GetPrintData(
        IEnumerable<IReadOnlyAccessor> sources,
        CultureInfo culture,
        CancellationToken token)
    {
        // Collection runs on the thread pool, so CreateResults and the collector must not touch
        // UI-bound objects. The token only prevents the start; once running, collection is not
        // cancelled.
        return Task.Run(() => CreateResults(sources, culture), token);
    }

    /// <summary>
    /// Replaces older extensions (.xsl) with the current version dynamically instead of relying on the configuration file.
    /// </summary>
    /// <param name="templatePath">The template path to build the new extension on.</param>
    protected string BuildTemplatePath(string templatePath)
    {
        // Any existing extension is replaced with ".dll", for example "Report.xsl" becomes
        // "Report.dll"; a path without an extension is returned unchanged.
        return Path.HasExtension(templatePath) ? Path.ChangeExtension(templatePath, ".dll") : templatePath;
    }
}
