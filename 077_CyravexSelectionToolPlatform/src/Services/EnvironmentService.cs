// Missing from the first commit: the environment queries (267 registers it for IEnvironmentService); the environment is the configured connection code, the addresses are 015's WebConnectionConstants.
using Cyravex.Base.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.Configuration;

namespace Cyravex.SelectionTool.Platform.Services;

public class EnvironmentService : IEnvironmentService
{
    /// <summary>
    /// The intranet hosts among those that WebConnectionConstants uses as a root without a sub-path.
    /// </summary>
    private static readonly string[] IntranetHosts = ["https://tstweb.intranet.example", "https://192.168.1.20"];

    private readonly IConfiguration _configuration;

    public EnvironmentService(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    /// <summary>
    /// True when the configured environment's root address is an intranet host.
    /// </summary>
    public bool IsIntranet()
    {
        var baseUrl = GetBaseUrl();
        return !string.IsNullOrEmpty(baseUrl) && IntranetHosts.Any(host => baseUrl.StartsWith(host, StringComparison.OrdinalIgnoreCase));
    }

    public bool IsSiemensEnvironment()
    {
        return WebConnectionConstants.IsSiemensEnvironment(GetBaseUrl());
    }

    /// <summary>
    /// The environment that the connection code names; an unknown code gives the live environment.
    /// </summary>
    public WebConstants.Environments GetEnvironment()
    {
        return Enum.TryParse(_configuration.ConnectionCode, out WebConstants.Environments environment)
            ? environment
            : WebConstants.Environments.SiemensLive;
    }

    /// <summary>
    /// The root address of the configured environment.
    /// </summary>
    public string GetBaseUrl()
    {
        return WebConnectionConstants.GetRootUrlPath();
    }
}
