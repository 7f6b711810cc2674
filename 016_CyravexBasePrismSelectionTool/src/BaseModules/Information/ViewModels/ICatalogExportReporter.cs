// ICatalogExportReporter: receives the progress of a catalog export while its report is printed (missing from the first commit).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.ViewModels
{
    public interface ICatalogExportReporter
    {
        void UpdateProgress(string progressInfoText, int percent);
    }
}
