// Missing from the first commit: the interface of ProjectImportExportService (AutomationML project import and export; 267 and 277 take it in).
using System.IO;
using System.Threading.Tasks;
using Cyravex.Aml.Apc.Common;
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;

namespace Cyravex.SelectionTool.Platform.Services;

public interface IProjectImportExportService
{
    Task<IImportExportInformations> ExportAsync(AmlExportSettings exportSettings);

    Task<IImportExportInformations> ImportAsync(Stream amlFileStream);

    void LogResultGraph(ISolutionGraph localGraph, string logFilePath, ApcVersion apcVersion);
}
