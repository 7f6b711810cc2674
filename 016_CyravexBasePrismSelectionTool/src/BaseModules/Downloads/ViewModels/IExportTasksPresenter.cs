// IExportTasksPresenter: the interface that ExportTasksButtonViewModel implements and its callers use (missing from the first commit).

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads.ViewModels;

public interface IExportTasksPresenter
{
    bool IsVisible { get; set; }
    bool HasPendingUploads { get; }
    double UploadProgress { get; set; }
    bool IsInFinishedState { get; set; }
    void RefreshUploadState();
}
