/*
 * Gathers print providers under string keys and turns report requests from plugins and the
 * application into exported report files or bytes. Plugins get an IReporting facade from
 * ReportingFor and register ReportProvider instances, which are wrapped as PluginPrintProvider in
 * _providers, or override providers, which go into _overrides. A file request asks the dialog
 * service for a target name. It then matches each requested ReportProvider to registered plugin
 * providers by runtime type and resolves the accessors to graph identifiables. TstReport exports
 * them, and PDF or CSV results are opened afterwards. One _isRunning flag stops overlapping
 * prints, and the termination observer reads the same flag to decide whether shutdown may proceed.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping.Web;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Plugin.Cloud;
using Cyravex.Windows;
using Cyravex.Windows.ApplicationTermination;
using Cyravex.Windows.Prism.Popup;
using static Cyravex.Windows.Threading.AsynchronousPublisher;
using Stimulsoft.Base;
using Stimulsoft.Report;

namespace Cyravex.Base.Prism.SelectionTool.Printing;

/// <summary>
/// The print manager is a central manager for all available <see cref="IPrintProvider">print providers</see>. It output 
/// the <see cref="IPrintProvider">print provider</see> and create the desired report.
/// </summary>
public sealed class PrintManager: IPrintManager, IDisposable, IPluginReporting, ICloudPluginReportingProvider
{
    /// <summary>
    /// The static constructor runs once, before the first instance is created, so the reporting
    /// library settings and code-page encodings are in place before any report is built.
    /// </summary>
    static PrintManager()
    {
        // Assigns the reporting library's license key for the whole process, taken as given.
        StiLicense.Key = "<STIMULSOFT_LICENSE_KEY>";
        // Tells the reporting library to run report expressions in interpretation mode instead of
        // compiling them.
        StiOptions.Engine.ForceInterpretationMode = true;
        // Makes the code-page encodings available through Encoding.GetEncoding, which .NET
        // otherwise limits to a small built-in set.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IInfoWaitingPopUpService _infoWaitingPopUpService;
    private readonly ILocaleAppComponent _locale;
    private readonly IConfiguration _configuration;
    private readonly IGraphicPresenterService _graphicPresenterService;
    private readonly GraphAccessorFactory _accessorFactory;
    private readonly PrismGraphAccessorServices _accessorServices;
    /// <summary>
    /// Override providers registered through PluginReporting; the same list instance is handed to
    /// every TstReport, and the shown code only appends to it.
    /// </summary>
    private readonly IList<PluginOverridePrintProvider> _overrides = new List<PluginOverridePrintProvider>();
    private readonly IProjectTreeSortChildrenService _projectTreeSortChildrenService;
    private readonly IAppComponent _appComponent;
    private readonly IPluginRepository _pluginRepository;
    private readonly IGraphicService _graphicService;
    private readonly IApplicationTerminationObserver _terminationObserver;
    private readonly IApplicationTerminationService _applicationTerminationService;
    /// <summary>
    /// Holds providers added by Attach under ProviderId and plugin providers added under
    /// ReportProvider.TextId, so both kinds share one key space. Attach rejects a duplicate key,
    /// while plugin registration replaces the existing entry.
    /// </summary>
    private readonly IDictionary<string, IPrintProvider> _providers = new Dictionary<string, IPrintProvider>();
    /// <summary>
    /// Optional. When it is null, AskForFileName is never called, the file name stays null and
    /// file-based requests return an unsuccessful result without exporting.
    /// </summary>
    private readonly IDialogService? _dialogService;
    private readonly IPopupService? _popupService;
    /// <summary>
    /// Set while an export runs. CreateReport, Print and PrintAsync skip their work while it is
    /// true, and OnApplicationTermination uses it to decide whether shutdown may proceed.
    /// </summary>
    private bool _isRunning;

    /// <summary>
    /// Creates the print manager with the services required to create the reports.
    /// </summary>
    public PrintManager(ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, ITextAppComponent textAppComponent,
        IStateMachineClientApplication stateMachineClientApplication, IProductService productService, IInfoWaitingPopUpService infoWaitingPopUpService,
        ILocaleAppComponent locale, IConfiguration configuration, IGraphicPresenterService graphicPresenterService, IAppSettings appSettings,
        IApplicationTerminationService applicationTerminationService, IProjectTreeSortChildrenService projectTreeSortChildrenService,
        IDeviceFactoryService deviceFactory, IExtensibleGroupRepository extensibleGroupRepository, IAppComponent appComponent, IPluginRepository pluginRepository,
        IGraphicService graphicService, IPopupService? popupService = null, IDialogService? dialogService = null)
    {
        _infoWaitingPopUpService = infoWaitingPopUpService;
        _solutionGraph = solutionGraph;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _textAppComponent = textAppComponent;
        _stateMachineClientApplication = stateMachineClientApplication;
        _configuration = configuration;
        _accessorFactory = new GraphAccessorFactory();
        // One accessor-services instance is shared by every plugin and override provider created
        // by this manager, and it also supplies the product service used by Print.
        _accessorServices = new PrismGraphAccessorServices(productService, solutionGraph, locale, appSettings, deviceFactory, extensibleGroupRepository);
        _locale = locale;
        _graphicPresenterService = graphicPresenterService;
        _projectTreeSortChildrenService = projectTreeSortChildrenService;
        _appComponent = appComponent;
        _pluginRepository = pluginRepository;
        _graphicService = graphicService;
        _dialogService = dialogService;
        _popupService = popupService;
        // The handler is attached before subscribing, so a termination notification that arrives
        // right after Subscribe still reaches OnApplicationTermination; Dispose undoes both steps
        // in reverse.
        _terminationObserver = applicationTerminationService.CreateObserver();
        _terminationObserver.PublisherNotification += OnApplicationTermination;
        _applicationTerminationService = applicationTerminationService;

        // Subscribes in background call mode, so OnApplicationTermination can run on a thread
        // other than the one that created the manager.
        _applicationTerminationService.Subscribe(_terminationObserver, mode: CallMode.Background);
    }

    /// <summary>
    /// Lazily yields every registered PluginPrintProvider whose wrapped Provider has the same
    /// runtime type as a requested provider, in the order of the requests. For example, requests
    /// [A, B], where two registered entries wrap type A and none wraps B, yield both A entries and
    /// nothing for B. The snapshot of _providers is taken when enumeration starts, which happens
    /// during export and not when this method is called.
    /// </summary>
    private IEnumerable<IPrintProvider> ConcreteProviders(IEnumerable<ReportProvider> providers)
    {
        var pluginProviders = _providers.Select(x => x.Value).OfType<PluginPrintProvider>().ToList();
        foreach (var reportProvider in providers)
        {
            var matchingProviders = pluginProviders
                .Where(pluginPrintProvider => pluginPrintProvider.Provider.GetType() == reportProvider.GetType());

            foreach (var printProvider in matchingProviders)
            {
                yield return printProvider;
            }
        }
    }

    private async Task CreateReport(IEnumerable<Identifiable> identifiables, IEnumerable<IPrintProvider> concreteProviders, PrintOptions options,
        CancellationToken token)
    {
        // A second request while an export is running returns at once without exporting and
        // without an error.
        if (IsPrintRunning()) return;

        // The culture is read once here, so the whole report uses the culture that was current
        // when the export started.
        var currentLocale = _locale.CurrentCulture;
        SetPrintIsRunning(true);
        try
        {
            var exportPrint = new TstReport(identifiables, concreteProviders, currentLocale, options, _textAppComponent, _infoWaitingPopUpService,
                _solutionGraph, _accessorServices, _graphicPresenterService, _accessorFactory, _overrides, _configuration, _graphicService);
            await exportPrint.ExportAsync(token);
            // The file is opened only when the export completed without cancellation.
            if (!token.IsCancellationRequested)
            {
                OpenDocument(options);
            }
        }
        catch (Exception ex)
        {
            // The exception is logged and rethrown unchanged; the finally block still clears the
            // running flag, so a failed export does not block later prints.
            GLog.Error(this, ex);
            throw;
        }
        finally
        {
            SetPrintIsRunning(false);
        }
    }

    private async Task<IManagerPrintResult> CreateReport(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers,
        Format format, string? defaultFilename, PrintOptions printOptions, CancellationToken token)
    {
        // The format name is passed as both the first and the last argument. A null dialog
        // service, or a dialog that returns an empty name, leads to an unsuccessful result on the
        // next lines.
        var fileName = _dialogService?.AskForFileName(format.ToString(), defaultFilename, format.ToString());

        if (string.IsNullOrEmpty(fileName))
        {
            return new ManagerPrintResult(false);
        }

        // Writes the chosen path into the caller's PrintOptions object, so that object keeps this
        // path after the call.
        printOptions.TargetPath = fileName;
        
        // Both sequences are lazy; provider matching and identifiable lookup happen only when
        // TstReport enumerates them.
        var concreteProviders = ConcreteProviders(providers);
        var identifiables = IdentifiablesToPrint(sources);

        // Success here means a file name was chosen and the export was not cancelled. Export errors
        // propagate to the caller.
        await CreateReport(identifiables, concreteProviders, printOptions, token);
        return new ManagerPrintResult(!token.IsCancellationRequested);
    }

    private async Task<IManagerPrintResult> CreateReport(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers,
        Format format, string? defaultFilename, ReportConfiguration configuration, CancellationToken token)
    {
        // Unlike the PrintOptions overload, the dialog is shown before GetPrintFormat is called,
        // so an unsupported format throws only after the user has picked a file name.
        var fileName = _dialogService?.AskForFileName(format.ToString(), defaultFilename, format.ToString());

        if (string.IsNullOrEmpty(fileName))
        {
            return new ManagerPrintResult(false);
        }

        var concreteProviders = ConcreteProviders(providers);
        var identifiables = IdentifiablesToPrint(sources);
        var printFormat = GetPrintFormat(format);
        // Header numbers and export date keep the PrintOptions defaults here, while the cloud path
        // sets them explicitly.
        var printOptions = PrintOptions(configuration, printFormat, fileName);

        await CreateReport(identifiables, concreteProviders, printOptions, token);
        return new ManagerPrintResult(!token.IsCancellationRequested);
    }

    private async Task<byte[]> CreateReportForCloud(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers,
        ReportConfiguration configuration, CancellationToken token)
    {
        // No dialog is involved: output goes into a new MemoryStream using the stream format,
        // header numbers are turned off and the export date is added.
        var printOptions = new PrintOptions(configuration.IncludeTableOfContents, configuration.UseDefaultDisclaimer)
        {
            TargetStream = new MemoryStream(),
            TargetFormat = PrintFormats.Stream,
            PrintTitle = configuration.UseDefaultTitlePage,
            PostProcessBookmarks = configuration.PostProcessBookmarks,
            RootBookmarkOverrideText = configuration.RootBookmarkOverrideText,
            AddHeaderNumbers = false,
            AddExportDate = true,
            PrintPageNumbers = configuration.DisplayPageNumbers
        };

        var concreteProviders = ConcreteProviders(providers);
        var identifiables = IdentifiablesToPrint(sources);

        await CreateReport(identifiables, concreteProviders, printOptions, token);
        // A cancelled export throws OperationCanceledException here, so callers never receive
        // bytes from a cancelled export. If another print was already running, nothing is written
        // and an empty array is returned.
        token.ThrowIfCancellationRequested();

        // ToArray copies the entire buffer no matter where the stream position is, so no rewind is
        // needed.
        return printOptions.TargetStream.ToArray();
    }

    /// <summary>
    /// Maps the four plugin-facing formats to PrintFormats; any other value throws
    /// ArgumentException with no message.
    /// </summary>
    private static PrintFormats GetPrintFormat(Format format)
    {
        return format switch
        {
            Format.Csv => PrintFormats.Csv,
            Format.Html => PrintFormats.Html,
            Format.Pdf => PrintFormats.Pdf,
            Format.Xlsx => PrintFormats.Xlsx,
            _ => throw new ArgumentException(null, nameof(format))
        };
    }

    /// <summary>
    /// Lazily maps each accessor to the graph identifiable with the same Id. When the graph has
    /// none, the accessor is wrapped in a ReportingIdentifiable that carries its Id, so objects
    /// outside the solution graph can still be printed. Count and order of the sources are kept,
    /// and duplicates are not removed.
    /// </summary>
    private IEnumerable<Identifiable> IdentifiablesToPrint(IEnumerable<IReadOnlyAccessor> sources)
    {
        return sources.Select(accessor =>
        {
            var identifiable = _solutionGraph.GetIdentifiable<Identifiable>(accessor.Id);

            if (identifiable is null)
            {
                identifiable = new ReportingIdentifiable(accessor) { Id = accessor.Id };
            }

            return identifiable;
        });
    }

    private bool IsPrintRunning()
    {
        return _isRunning;
    }

    /// <summary>
    /// Votes to continue shutdown only when no print is running; during an export it calls
    /// Terminate(false).
    /// </summary>
    private void OnApplicationTermination()
    {
        var terminate = !IsPrintRunning();
        _terminationObserver.Terminate(terminate);
    }

    /// <summary>
    /// Opens only files that exist and were written as PDF or CSV; HTML, XLSX and stream output are
    /// never opened.
    /// </summary>
    private void OpenDocument(PrintOptions options)
    {
        if (string.IsNullOrEmpty(options.TargetPath) || !File.Exists(options.TargetPath))
        {
            return;
        }

        if (options.TargetFormat is not (PrintFormats.Pdf or PrintFormats.Csv))
        {
            return;
        }

        // A failure to launch the viewer is logged and not rethrown, so an export that already
        // finished is not reported as failed.
        try
        {
            ProcessHelper.StartProcess(options.TargetPath);
        }
        catch (Exception ex)
        {
            GLog.Error(this, ex);
        }
    }

    /// <summary>
    /// Copies the report configuration into new PrintOptions for a file target; the path may be
    /// null.
    /// </summary>
    private static PrintOptions PrintOptions(ReportConfiguration configuration, PrintFormats printFormat, string? fileName)
    {
        return new PrintOptions(configuration.IncludeTableOfContents, configuration.UseDefaultDisclaimer)
        {
            PrintPageNumbers = configuration.DisplayPageNumbers,
            TargetFormat = printFormat,
            TargetPath = fileName,
            PrintTitle = configuration.UseDefaultTitlePage,
            PostProcessBookmarks = configuration.PostProcessBookmarks,
            RootBookmarkOverrideText = configuration.RootBookmarkOverrideText
        };
    }

    /// <summary>
    /// Replaces any entry under the same TextId, including one added through Attach. The
    /// description provider keeps the plugin instance so GetDescription can localise the text
    /// later.
    /// </summary>
    private void Register(ReportProvider reportProvider, TstPlugin pluginInstance)
    {
        if (_providers.ContainsKey(reportProvider.TextId))
        {
            _providers.Remove(reportProvider.TextId);
        }

        var provider = new PluginPrintProvider(_accessorServices, reportProvider, new PrintDescriptionProvider(reportProvider.TextId, pluginInstance));
        _providers.Add(reportProvider.TextId, provider);
    }

    /// <summary>
    /// Cloud registration also replaces by TextId but uses a NullDescriptionProvider, because no
    /// plugin instance is passed in.
    /// </summary>
    private void RegisterCloud(ReportProvider reportProvider)
    {
        if (_providers.ContainsKey(reportProvider.TextId))
        {
            _providers.Remove(reportProvider.TextId);
        }

        var provider = new PluginPrintProvider(_accessorServices, reportProvider, new NullDescriptionProvider());
        _providers.Add(reportProvider.TextId, provider);
    }

    /// <summary>
    /// Override providers are appended with no duplicate check, so registering the same override
    /// twice adds two wrappers.
    /// </summary>
    private void Register(OverrideProvider overrideProvider)
    {
        var provider = new PluginOverridePrintProvider(_accessorServices, overrideProvider);
        _overrides.Add(provider);
    }

    private void SetPrintIsRunning(bool isRunning)
    {
        _isRunning = isRunning;
    }

    /// <summary>
    /// Per-caller facade handed to plugins. Which constructor was used decides which field is set:
    /// the plugin-instance constructor leaves _pluginRepository null, and the repository
    /// constructor leaves _pluginInstance null.
    /// </summary>
    private sealed class PluginReporting : IReporting
    {
        private readonly TstPlugin? _pluginInstance;
        private readonly IPluginRepository _pluginRepository;
        private readonly PrintManager _printManager;
        private readonly IDialogService? _dialogService;
        private readonly IPopupService? _popupService;
        private readonly IAppComponent _appComponent;

        public PluginReporting(TstPlugin pluginInstance, PrintManager printManager, IDialogService? dialogService, IPopupService? popupService,
            IAppComponent appComponent)
        {
            _pluginInstance = pluginInstance;
            _printManager = printManager;
            _dialogService = dialogService;
            _popupService = popupService;
            _appComponent = appComponent;
        }

        public PluginReporting(IPluginRepository pluginRepository, PrintManager printManager, IDialogService? dialogService, IPopupService? popupService,
            IAppComponent appComponent)
        {
            _pluginRepository = pluginRepository;
            _printManager = printManager;
            _dialogService = dialogService;
            _popupService = popupService;
            _appComponent = appComponent;
        }

        /// <summary>
        /// Both overloads delegate to PrintProject, which runs the application's print command on
        /// the graph object that has the root's Id.
        /// </summary>
        public void CreateProjectReport(IReadOnlyDevice root)
        {
            PrintProject(root);
        }

        public void CreateProjectReport(IReadOnlyGroup root)
        {
            PrintProject(root);
        }

        /// <summary>
        /// The obsolete overloads forward to their CreateReportAsync counterparts and discard the
        /// result.
        /// </summary>
        [Obsolete]
        public async Task CreateReport(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers, Format format,
            CancellationToken token)
        {
            await CreateReportAsync(sources, providers, format, token);
        }

        public async Task<IPrintResult> CreateReportAsync(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers, Format format,
            CancellationToken token)
        {
            // Only the format is set; the target path is filled in later from the file dialog.
            var printOptions = new PrintOptions
            {
                TargetFormat = GetPrintFormat(format)
            };
            // A null default file name is passed, so the dialog opens without a suggested name.
            var result = await _printManager.CreateReport(sources, providers, format, null, printOptions, token);
            return new PrintResult(result.Success);
        }

        [Obsolete]
        public async Task CreateReport(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers,
            Format format, CancellationToken token, string? defaultFilename)
        {
            await CreateReportAsync(sources, providers, format, token, defaultFilename);
        }

        public async Task<IPrintResult> CreateReportAsync(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers,
            Format format, CancellationToken token, string? defaultFilename)
        {
            var printOptions = new PrintOptions
            {
                TargetFormat = GetPrintFormat(format)
            };
            var result = await _printManager.CreateReport(sources, providers, format, defaultFilename, printOptions, token);
            return new PrintResult(result.Success);
        }

        [Obsolete]
        public async Task CreateReport(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers,
            Format format, string? defaultFilename, ReportConfiguration configuration, CancellationToken token)
        {
            await CreateReportAsync(sources, providers, format, defaultFilename, configuration, token);
        }

        public async Task<IPrintResult> CreateReportAsync(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers,
            Format format, string? defaultFilename, ReportConfiguration configuration, CancellationToken token)
        {
            var result = await _printManager.CreateReport(sources, providers, format, defaultFilename, configuration, token);
            return new PrintResult(result.Success);
        }

        public async Task<byte[]> CreateReportAsyncForCloud(IEnumerable<IReadOnlyAccessor> sources, IEnumerable<ReportProvider> providers,
            ReportConfiguration configuration, CancellationToken token)
        {
            return await _printManager.CreateReportForCloud(sources, providers, configuration, token);
        }

        /// <summary>
        /// Creates a new print command on each call and passes it whatever the graph lookup returns
        /// for the root's Id.
        /// </summary>
        private void PrintProject(IReadOnlyAccessor root)
        {
            var command = new Base.Prism.SelectionTool.Commands.Business.PrintCommand(_dialogService, _popupService, _appComponent);
            command.Execute(_printManager._solutionGraph.GetIdentifiable<Identifiable>(root.Id));
        }

        /// <summary>
        /// Works only on a facade created with a plugin instance; one created from the repository
        /// throws InvalidOperationException and must use the overload that takes the plugin id.
        /// </summary>
        public void Register(ReportProvider reportProvider)
        {
            ArgumentNullException.ThrowIfNull(reportProvider, nameof(reportProvider));

            if (_pluginInstance is null)
            {
                throw new InvalidOperationException("Use the overload with a plugin GUID in TST cloud");
            }

            _printManager.Register(reportProvider, _pluginInstance);
        }

        /// <summary>
        /// Dispatches on the repository's concrete type. For PluginRepository, the plugin with the
        /// given id is found among LoadedPlugins and used for descriptions. For
        /// WebPluginRepository, the id must be among LoadedPluginsCloud, and the provider is
        /// registered without a description. An unknown id returns silently. A facade built from a
        /// plugin instance has a null repository, which reaches the default branch and throws.
        /// </summary>
        public void Register(Guid pluginId, ReportProvider reportProvider)
        {
            ArgumentNullException.ThrowIfNull(reportProvider, nameof(reportProvider));

            switch (_pluginRepository)
            {
                case PluginRepository:
                {
                    if (_pluginRepository?.LoadedPlugins.FirstOrDefault(p => p.Id == pluginId) is not { } plugin)
                        return;

                    _printManager.Register(reportProvider, plugin);
                    break;
                }
                case WebPluginRepository:
                {
                    if (_pluginRepository?.LoadedPluginsCloud.FirstOrDefault(p => p.Id == pluginId) is not { } plugin)
                        return;

                    _printManager.RegisterCloud(reportProvider);
                    break;
                }
                default:
                    throw new PrintManagerException("Unknown implementer of IPluginRepository");
            }
        }

        /// <summary>
        /// Overrides need no plugin instance, so both kinds of facade accept them.
        /// </summary>
        public void Register(OverrideProvider overrideProvider)
        {
            ArgumentNullException.ThrowIfNull(overrideProvider, nameof(overrideProvider));
            _printManager.Register(overrideProvider);
        }

        /// <summary>
        /// Carries only the success flag taken from the manager's internal result.
        /// </summary>
        private sealed record PrintResult(bool Success) : IPrintResult;
    }

    /// <summary>
    /// Each call returns a new facade; it stores no state beyond the references it is given.
    /// </summary>
    public IReporting ReportingFor(TstPlugin pluginInstance)
    {
        return new PluginReporting(pluginInstance, this, _dialogService, _popupService, _appComponent);
    }

    public IReporting ReportingFor()
    {
        return new PluginReporting(_pluginRepository, this, _dialogService, _popupService, _appComponent);
    }

    /// <summary>
    /// Unlike plugin registration, attaching an id that already exists throws PrintManagerException
    /// and leaves the existing provider in place.
    /// </summary>
    public void Attach(IPrintProvider provider)
    {
        ArgumentNullException.ThrowIfNull(provider, nameof(provider));

        if (_providers.ContainsKey(provider.ProviderId))
        {
            throw new PrintManagerException($"The type '{provider.ProviderId}' has already been registered. ({provider})");
        }

        _providers.Add(provider.ProviderId, provider);
    }

    /// <summary>
    /// Returns the dictionary's live Values view, so later registrations show up in it.
    /// </summary>
    public IEnumerable<IPrintProvider> GetProviders()
    {
        return _providers.Values;
    }

    /// <summary>
    /// Non-plugin providers are described by looking up their ProviderId as a text key; plugin
    /// providers supply their own description in the current culture.
    /// </summary>
    public string GetDescription(IPrintProvider provider)
    {
        if (provider is not PluginPrintProvider pluginProvider)
        {
            return _textAppComponent.GetText(provider.ProviderId);
        }
        return pluginProvider.GetDescription(_locale.CurrentCulture);
    }

    /// <summary>
    /// Synchronous path: no cancellation and the document is not opened. Exceptions propagate to
    /// the caller after the running flag is cleared.
    /// </summary>
    public void Print(PrintOptions printOptions, PrintData data)
    {
        if (IsPrintRunning()) return;

        SetPrintIsRunning(true);
        try
        {
            // The report is disposed when the try block ends, including when an export fails; the
            // options are applied before the export.
            using var report = ReportCreator.Create(data, _accessorServices.ProductService, _graphicService);
            SetPrintOptions(printOptions, report);
            PrintingHelper.Export(printOptions, report);
        }
        finally
        {
            SetPrintIsRunning(false);
        }
    }

    /// <summary>
    /// Same sequence as Print, but the export is awaited; there is no cancellation and the document
    /// is not opened.
    /// </summary>
    public async Task PrintAsync(PrintOptions printOptions, PrintData printData)
    {
        if (IsPrintRunning()) return;

        SetPrintIsRunning(true);
        try
        {
            using var report = ReportCreator.Create(printData, _accessorServices.ProductService, _graphicService);
            SetPrintOptions(printOptions, report);
            await PrintingHelper.ExportAsync(printOptions, report);
        }
        finally
        {
            SetPrintIsRunning(false);
        }
    }

    public async Task PrintAsync(PrintOptions printOptions, IEnumerable<IPrintProvider> providers, CancellationToken token)
    {
        // OrderBy is a stable sort, so providers with equal Sorting keep the caller's order.
        var concreteProviders = providers.OrderBy(item => item.Sorting);
        // Uses RootIdentifiables from the options when they are set; otherwise it takes the
        // current set from the solution graph and state machines once, with ToList, before the
        // export starts.
        var identifiables = printOptions.RootIdentifiables
                            ?? PrintingHelper.GetPrintingIdentifiables(_solutionGraph, _stateMachineClientBusiness, _stateMachineClientApplication,
                                            _projectTreeSortChildrenService)
                                             .ToList();

        await CreateReport(identifiables, concreteProviders, printOptions, token);
    }

    /// <summary>
    /// Detaches the handler and unsubscribes the observer; the registered providers and overrides
    /// are left as they are.
    /// </summary>
    public void Dispose()
    {
        _terminationObserver.PublisherNotification -= OnApplicationTermination;
        _applicationTerminationService.Unsubscribe(_terminationObserver);
    }

    /// <summary>
    /// Applies report decorations in a fixed order: disclaimer, report name, title, page names,
    /// header numbers, page numbers and export date. The report name and page names are always set,
    /// and the other steps run only when their option flag is true.
    /// </summary>
    private void SetPrintOptions(PrintOptions printOptions, StiReport report)
    {
        if (printOptions.PrintDisclaimer)
        {
            PrintingHelper.AddDisclaimer(report, _configuration, _textAppComponent, _solutionGraph, _accessorServices.ProductService, _graphicService);
        }

        PrintingHelper.SetReportName(report, printOptions, _textAppComponent);

        if (printOptions.PrintTitle)
        {
            PrintingHelper.AddTitle(report, _configuration, _textAppComponent, printOptions, _solutionGraph, _accessorServices.ProductService,
                _graphicService);
        }

        PrintingHelper.SetPageNames(report, printOptions, _solutionGraph);

        if (printOptions.AddHeaderNumbers)
        {
            PrintingHelper.AddHeaderNumbers(report);
        }

        if (printOptions.PrintPageNumbers)
        {
            PrintingHelper.AddPageNumbers(report, _textAppComponent);
        }

        if (printOptions.AddExportDate)
        {
            PrintingHelper.AddExportDate(report, _textAppComponent);
        }
    }
}
