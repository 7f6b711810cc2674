/*
 * Supplies the API URL and the API key strings needed to reach the export service.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

public interface IQuadatoExportConnectionService
{
    string GetQuadatoApiUrl();
    string GetApiKey();
}
