
/*
 * Export task states; Uploading is value 0, so a field that was never set reads as Uploading.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public enum QuadatoExportState
    {
        Uploading,
        Succeeded,
        Converting,
        Failed,
        Expired
    }
}
