/*
 * Lets callers ask whether the export tasks view is shown, and return to the start view.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public interface IQuadatoExportModuleStateService
    {
        bool IsInExportTasksView();

        void GoToStartView();
    }
}
