using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides an interface for reporting.
/// </summary>
[PublicAPI]
public interface IReporting
{
    /// <summary>
    /// Creates a report for the specified root device using the specified output format.
    /// </summary>
    /// <param name="root">The root device to create the report for.</param>
    void CreateProjectReport(IReadOnlyDevice root);

    /// <summary>
    /// Creates a report for the specified root group using the specified output format.
    /// </summary>
    /// <param name="root">The root group to create the report for.</param>
    void CreateProjectReport(IReadOnlyGroup root);
    
    /// <summary>
    /// Create a report with all sources and providers using the passed format. The provider will be resolved per source.
    /// </summary>
    /// <param name="sources">The objects that should be part of the report.</param>
    /// <param name="providers">Providers which should be used to create the content.</param>
    /// <param name="format">Format of the report.</param>
    /// <param name="token"><see cref="CancellationToken"/> passed to <see cref="CreateReport(IEnumerable{IReadOnlyAccessor}, IEnumerable{ReportProvider}, Format, CancellationToken)"/></param>
    [Obsolete("This method will be removed on 2026-01-01. Use CreateReportAsync instead.")]
    Task CreateReport(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers, Format format, CancellationToken token);
    
    /// <summary>
    /// Create a report with all sources and providers using the passed format. The provider will be resolved per source.
    /// </summary>
    /// <param name="sources">The objects that should be part of the report.</param>
    /// <param name="providers">Providers which should be used to create the content.</param>
    /// <param name="format">Format of the report.</param>
    /// <param name="token"><see cref="CancellationToken"/> passed to <see cref="CreateReport(IEnumerable{IReadOnlyAccessor}, IEnumerable{ReportProvider}, Format, CancellationToken)"/></param>
    Task<IPrintResult?> CreateReportAsync(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers, Format format, CancellationToken token);

    /// <summary>
    /// Create a report with all sources and providers using the passed format. The provider will be resolved per source.
    /// </summary>
    /// <param name="sources">The objects that should be part of the report.</param>
    /// <param name="providers">Providers which should be used to create the content.</param>
    /// <param name="format">Format of the report.</param>
    /// <param name="token"><see cref="CancellationToken"/> passed to <see cref="CreateReport(IEnumerable{IReadOnlyAccessor}, IEnumerable{ReportProvider}, Format, CancellationToken)"/></param>
    /// <param name="defaultFilename">Default filename of the report.</param>
    [Obsolete("This method will be removed on 2026-01-01. Use CreateReportAsync instead.")]
    Task CreateReport(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers, Format format, CancellationToken token, string defaultFilename);

    /// <summary>
    /// Create a report with all sources and providers using the passed format. The provider will be resolved per source.
    /// </summary>
    /// <param name="sources">The objects that should be part of the report.</param>
    /// <param name="providers">Providers which should be used to create the content.</param>
    /// <param name="format">Format of the report.</param>
    /// <param name="token"><see cref="CancellationToken"/> passed to <see cref="CreateReport(IEnumerable{IReadOnlyAccessor}, IEnumerable{ReportProvider}, Format, CancellationToken)"/></param>
    /// <param name="defaultFilename">Default filename of the report.</param>
    Task<IPrintResult?> CreateReportAsync(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers, Format format, CancellationToken token, string defaultFilename);
    
    /// <summary>
    /// Create a report with all sources and providers using the passed format. The provider will be resolved per source.
    /// </summary>
    /// <param name="sources">The objects that should be part of the report.</param>
    /// <param name="providers">Providers which should be used to create the content.</param>
    /// <param name="format">Format of the report.</param>
    /// <param name="defaultFilename">Default filename of the report.</param>
    /// <param name="configuration">Optional report configuration (i.e. Logo, ZIP file password, ...)</param>
    /// <param name="token"><see cref="CancellationToken"/> passed to <see cref="CreateReport(IEnumerable{IReadOnlyAccessor}, IEnumerable{ReportProvider}, Format, CancellationToken)"/></param>
    [Obsolete("This method will be removed on 2026-01-01. Use CreateReportAsync instead.")]
    Task CreateReport(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers, Format format, string defaultFilename, ReportConfiguration configuration, CancellationToken token);

    /// <summary>
    /// Create a report with all sources and providers using the passed format. The provider will be resolved per source.
    /// </summary>
    /// <param name="sources">The objects that should be part of the report.</param>
    /// <param name="providers">Providers which should be used to create the content.</param>
    /// <param name="format">Format of the report.</param>
    /// <param name="defaultFilename">Default filename of the report.</param>
    /// <param name="configuration">Optional report configuration (i.e. Logo, ZIP file password, ...)</param>
    /// <param name="token"><see cref="CancellationToken"/> passed to <see cref="CreateReport(IEnumerable{IReadOnlyAccessor}, IEnumerable{ReportProvider}, Format, CancellationToken)"/></param>
    Task<IPrintResult?> CreateReportAsync(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers, Format format, string defaultFilename, ReportConfiguration configuration, CancellationToken token);

    /// <summary>
    /// Creates a report for the specified sources using the specified report template, output format, default filename, and configuration.
    /// </summary>
    /// <param name="sources">The source of the report.</param>
    /// <param name="providers">The report providers provided by the plugin for the reporting service for the selected objects.</param>
    /// <param name="configuration">Optional report configuration (i.e. Logo, ZIP file password, ...)</param>
    /// <param name="token"><see cref="CancellationToken"/> passed to <see cref="CreateReport(IEnumerable{IReadOnlyAccessor}, IEnumerable{ReportProvider}, Format, CancellationToken)"/></param>
    Task<byte[]?> CreateReportAsyncForCloud(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers, ReportConfiguration configuration, CancellationToken token);
    
    /// <summary>
    /// Registers a report provider with the reporting service.
    /// </summary>
    /// <param name="reportProvider">The report provider to register.</param>
    void Register(ReportProvider reportProvider);
    
    /// <summary>
    /// Registers a report provider with the reporting service that is specific for one plugin.
    /// </summary>
    /// <param name="pluginId">The provider is only active for this pluginId</param>
    /// <param name="reportProvider">The report provider to register.</param>
    void Register(Guid pluginId, ReportProvider reportProvider);
    
    /// <summary>
    /// Registers an override provider
    /// </summary>
    void Register(OverrideProvider overrideProvider);
}
