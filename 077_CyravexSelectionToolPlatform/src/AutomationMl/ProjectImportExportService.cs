/*
 * Offers AutomationML import and export as tasks on the thread pool, and writes an import graph to
 * a log file. Each import or export builds a new AutomationMlProvider from the injected services.
 * Because that provider keeps the CAEX document and project tree in fields, this gives every call
 * its own state, and concurrent calls never share a provider. The provider chooses the
 * version-specific reader or writer, and this class only passes settings, streams and results
 * through.
 */
using Cyravex.Base.ValueObjects;
using System.Threading.Tasks;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;
using Cyravex.SelectionTool.Platform.Logging;
using Cyravex.SelectionTool.Platform.Services;
using System.IO;
using Cyravex.Aml.Apc.Common;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;


namespace Cyravex.SelectionTool.Platform.AutomationMl;

public class ProjectImportExportService : IProjectImportExportService
{
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IEquipmentIdentifierService _equipmentIdentifierService;
    private readonly IProductService _productService;
    private readonly IFailsafeService _failsafeService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly ILocaleAppComponent _localeAppComponent;

    public ProjectImportExportService(
        IDeviceFactoryService deviceFactoryService,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        ITextAppComponent textAppComponent,
        IEquipmentIdentifierService equipmentIdentifierService,
        ILocaleAppComponent localeAppComponent)
    {
        _deviceFactoryService = deviceFactoryService;
        _productService = productService;
        _failsafeService = failsafeService;
        _accessoryTypeService = accessoryTypeService;
        _textAppComponent = textAppComponent;
        _equipmentIdentifierService = equipmentIdentifierService;
        _localeAppComponent = localeAppComponent;
    }

    /// <summary>
    /// Exports the project asynchronously with the given settings.
    /// </summary>
    /// <param name="exportSettings">Specifies the export behaviour.</param>
    /// <returns>A task that returns the export information including the export stream.</returns>
    public Task<IImportExportInformations> ExportAsync(AmlExportSettings exportSettings)
    {
        // Exceptions from the provider, such as an unmapped selection, fault the task and surface
        // when it is awaited, not from this call.
        var task = Task.Run(() =>
        {
            // The provider's constructor takes the locale component before the equipment
            // identifier service, which is the reverse of this class's order, so keep the
            // positions aligned when adding parameters.
            var automationMlPluginLogic = new AutomationMlProvider(_deviceFactoryService, _productService, _failsafeService, _accessoryTypeService, _localeAppComponent, _equipmentIdentifierService, _textAppComponent);
            var importExportInformations = automationMlPluginLogic.ExportSolution(exportSettings);
            return importExportInformations;
        });
        return task;
    }

    /// <summary>
    /// Imports a solution asynchronously from the given stream.
    /// </summary>
    /// <returns>A task that returns the import information including the imported graph.</returns>
    public Task<IImportExportInformations> ImportAsync(Stream amlFileStream)
    {
        // The stream is read on a pool thread, so the caller must keep it open until the task
        // completes. A null stream faults the task with AutomationMlException.
        var task = Task.Run(() =>
        {
            var automationMlPluginLogic = new AutomationMlProvider(
                _deviceFactoryService,
                _productService,
                _failsafeService,
                _accessoryTypeService,
                _localeAppComponent,
                _equipmentIdentifierService,
                _textAppComponent);

            // A null result means the stream held no CAEX file or project tree.
            var importExportInformations = automationMlPluginLogic.LoadProjectConfiguration(amlFileStream);
            return importExportInformations;
        });
        return task;
    }

    /// <summary>
    /// An empty or null path throws before any log writer is created, and the writer is disposed
    /// once the graph is written.
    /// </summary>
    public void LogResultGraph(ISolutionGraph localGraph, string logFilePath, ApcVersion apcVersion)
    {
        if (string.IsNullOrEmpty(logFilePath))
        {
            throw new AutomationMlException("Path for log file is not set.");
        }

        using (var logWriter = new ImportLogWriter(_textAppComponent))
        {
            logWriter.LogGraph(localGraph, logFilePath, apcVersion);
        }
    }
}
