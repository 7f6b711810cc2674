// IQuadatoExportViewModelFactory: the interface that QuadatoExportViewModelFactory implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads;

public interface IQuadatoExportViewModelFactory
{
    QuadatoExportTaskViewModel CreateQuadatoExportTaskViewModelFor(IQuadatoExportTask task);
}
