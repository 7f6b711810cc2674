/*
 * Upload lifecycle states; NotStarted is value 0, the default for a field that was never set.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public enum UploadState
    {
        NotStarted,
        InProgress,
        Succeeded,
        Cancelled,
        Failed
    }
}
