/*
 * Takes a read-only copy of an export info's type and message for display.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.ViewModel;

public class QuadatoExportInfoViewModel {
	public QuadatoExportInfoType InfoType { get; }

	public string Message { get; }

	public QuadatoExportInfoViewModel(IQuadatoExportInfo exportInfo) {
		InfoType = exportInfo.Type;
		Message  = exportInfo.Message;
	}
}
