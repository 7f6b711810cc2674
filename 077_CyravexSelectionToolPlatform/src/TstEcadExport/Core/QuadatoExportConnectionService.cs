// Missing from the first commit: where the ECAD export API is (267 registers it for IQuadatoExportConnectionService): its
// domain and path are settings of the configuration, so a setting points it at this machine.
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Business.Configuration;

namespace Cyravex.SelectionTool.Platform.TstEcadExport.Core;

public class QuadatoExportConnectionService : IQuadatoExportConnectionService
{
    /// <summary>The setting that holds the key of the export API (none is made here).</summary>
    public const string ApiKeySetting = "QuadatoExportApiKey";

    private readonly IConfiguration _configuration;

    public QuadatoExportConnectionService(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    /// <summary>
    /// The API's address: the configured domain followed by the configured path; null when no domain is configured.
    /// </summary>
    public string GetQuadatoApiUrl()
    {
        var domain = _configuration.QuadatoExportApiProductionDomain;
        if (string.IsNullOrEmpty(domain))
        {
            return null;
        }

        var path = _configuration.QuadatoExportApiProductionPath;
        return string.IsNullOrEmpty(path) ? domain : $"{domain.TrimEnd('/')}/{path.TrimStart('/')}";
    }

    public string GetApiKey() => _configuration[ApiKeySetting];
}
