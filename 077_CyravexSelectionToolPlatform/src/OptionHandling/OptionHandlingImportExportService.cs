// Missing from the first commit: writes the option-handling source of the solution's devices with configuration control
// beside the exported AutomationML file (277 calls ExportAsync after the AML export and only disposes the result).
using System.IO;
using System.Threading.Tasks;
using Cyravex.Aml.Apc.Common;
using Cyravex.Base.Text;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;
using Cyravex.SelectionTool.Platform.Logging;
using Cyravex.SelectionTool.Platform.OptionHandling.Export;
using Cyravex.SelectionTool.Platform.OptionHandling.Model;

namespace Cyravex.SelectionTool.Platform.OptionHandling;

public class OptionHandlingImportExportService : IOptionHandlingImportExportService
{
    public const string FileExtension = ".scl";

    private readonly IProductService _productService;
    private readonly ITextAppComponent _textAppComponent;

    public OptionHandlingImportExportService(IProductService productService, ITextAppComponent textAppComponent)
    {
        _productService = productService;
        _textAppComponent = textAppComponent;
    }

    /// <summary>
    /// Writes the option-handling block to the export path with the extension ".scl" and returns it as the export stream.
    /// </summary>
    public Task<IImportExportInformations> ExportAsync(AmlExportSettings exportSettings)
    {
        return Task.Run<IImportExportInformations>(() =>
        {
            var stream = new OptionHandlingExport(_productService).Export(new OptionHandlingDocument(), exportSettings.SolutionGraph);

            using (var fileStream = System.IO.File.Create(Path.ChangeExtension(exportSettings.ExportFilePath, FileExtension)))
            {
                stream.CopyTo(fileStream);
            }

            stream.Position = 0;
            return new ImportExportInformation { ExportStream = stream };
        });
    }

    /// <summary>
    /// The option-handling source is written for TIA Portal only; a project is imported from its AutomationML file.
    /// </summary>
    public Task<IImportExportInformations> ImportAsync(Stream amlFileStream)
    {
        return Task.FromException<IImportExportInformations>(
            new AutomationMlException("Option-handling files cannot be imported; import the AutomationML file instead."));
    }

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
