// Missing from the first commit: the addresses of the web services (267 registers it for IUrlService); the hosts come from 015's WebConnectionConstants, that is from the configured connection code.
using Cyravex.Base.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.Configuration;

namespace Cyravex.SelectionTool.Platform.Services;

public class UrlService : IUrlService
{
    private const string UrlSeparator = "/";

    private readonly IConfiguration _configuration;

    public UrlService(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public string GetRootUrlPath(string apiAction = null, bool preferSiemensEnvironment = false)
    {
        return Combine(WebConnectionConstants.GetRootUrlPath(preferSiemensEnvironment), apiAction);
    }

    public string GetRootUrlPathWithTstSuffix(string apiAction = null, bool preferSiemensEnvironment = false)
    {
        return Combine(WebConnectionConstants.GetTstCloudRootUrlPath(WebConnectionConstants.GetRootUrlPath(preferSiemensEnvironment)), apiAction);
    }

    /// <summary>
    /// The cloud address of the configured environment; for a dynamic server (connection code Cyravex with
    /// DynamicTstCloudUrl, such as a server on this machine) that the known hosts do not cover, that address itself.
    /// </summary>
    public string GetTstCloudUrl(string apiAction = null)
    {
        return Combine(WebConnectionConstants.GetTstCloudRootUrlPath() ?? WebConnectionConstants.GetRootUrlPath(), apiAction);
    }

    public string GetMallBaseUrl()
    {
        return _configuration["MallBaseUrl"];
    }

    private static string Combine(string baseUrl, string apiAction)
    {
        if (baseUrl == null)
        {
            return null;
        }

        if (string.IsNullOrEmpty(apiAction))
        {
            return baseUrl;
        }

        return string.Join(UrlSeparator, baseUrl.TrimEnd('/'), apiAction.TrimStart('/'));
    }
}
