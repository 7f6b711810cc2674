/*
 * Event data carrying the upload that changed; the property can be reassigned.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

public class UploadChangedEventArgs : EventArgs {
	public IUpload Upload { get; set; }

	public UploadChangedEventArgs(IUpload upload) {
		Upload = upload;
	}
}
