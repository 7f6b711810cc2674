/*
 * Severity levels for export messages, in the order Info, Warning, Error, with the values 0 to 2.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public enum QuadatoExportInfoType
    {
        Info,
        Warning,
        Error
    }
}
