// Missing from the first commit: the option-handling export service (267 registers it, 277's TIA Portal export takes it in as an IProjectImportExportService).
using Cyravex.SelectionTool.Platform.Services;

namespace Cyravex.SelectionTool.Platform.OptionHandling;

public interface IOptionHandlingImportExportService : IProjectImportExportService
{
}
