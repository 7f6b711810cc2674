/*
 * Wraps a changed export task. HasNotification is set when the task's state is Succeeded or Failed
 * and differs from LastKnownState, which is then set to the task's state.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

public class QuadatoExportTaskChangedEventArgs : EventArgs {
	public IQuadatoExportTask ChangedTask { get; }

	public bool HasNotification { get; }

	private QuadatoExportState LastKnownState { get; }

	public QuadatoExportTaskChangedEventArgs(IQuadatoExportTask task) {
		if (task.State != LastKnownState) {
			if (task.State is QuadatoExportState.Succeeded or QuadatoExportState.Failed) {
				HasNotification = true;
			}
		}
		LastKnownState = task.State;
		ChangedTask    = task;
	}
}
