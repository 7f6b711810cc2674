/*
 * Event data pairing a new export state with the Guid of the task it belongs to.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

public class UpdateTaskStateEventArgs : EventArgs {
	public QuadatoExportState State { get; }

	public Guid Guid { get; }

	public UpdateTaskStateEventArgs(QuadatoExportState state, Guid guid) {
		State = state;
		Guid  = guid;
	}
}
