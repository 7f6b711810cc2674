// Missing from the first commit: the interface of AutomationMlProvider, which exports a solution to and loads one from an AutomationML stream.
using System.IO;
using Cyravex.Base.ValueObjects;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;

namespace Cyravex.SelectionTool.Platform.AutomationMl;

public interface IProjectImportExportProvider
{
    IImportExportInformations ExportSolution(AmlExportSettings settings);

    IImportExportInformations LoadProjectConfiguration(Stream amlStream);
}
