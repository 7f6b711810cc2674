/*
 * Builds the absolute authentication URLs for the environment named in the configured connection
 * code. GetRootUrlPath maps that code to a root address, and the cloud root lookup narrows it to
 * an API base for known hosts. The login and logout builders use that base, or the plain root when
 * the lookup yields null, and join it to a fixed request path.
 */
using Cyravex.Business.Configuration;
using Cyravex.ServiceLocation;
using Cyravex.Base.Web;
using Cyravex.TstCloud.Business.Web.Helpers;
using System;
namespace Cyravex.Base.Settings;
public static class WebConnectionConstants
{
    private static string WithHttps(string url)
    {
        if (!url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
        {
            url = url.Replace("http://", "https://", StringComparison.OrdinalIgnoreCase);
        }
        return url;
    }
    private static string GetLoginUrlRequestPath(string returnUrl)
    {
        var url = "/api/authentication/loginUrl";
        // A null, empty or whitespace return URL gives the bare path with no query string;
        // otherwise it is appended as an encoded returnUrl parameter.
        if (!string.IsNullOrWhiteSpace(returnUrl))
        {
            url = $"{url}?returnUrl={WebUrlHelper.EncodeUrl(returnUrl)}";
        }

        return url;
    }

    /// <summary>
    /// Returns absolute URL to acquire a login url for the currently selected environment.
    /// </summary>
    public static string GetLoginUrl(string returnUrl)
    {
        string baseUrl = GetTstCloudRootUrlPath() ?? GetRootUrlPath();
        string url = GetLoginUrlRequestPath(returnUrl);
        const string UrlSeparator = "/";
        // Slashes are trimmed from both ends of each part before joining with one slash, so a base
        // ending in a slash and a path starting with one still yield a single separator.
        return string.Join(UrlSeparator, [baseUrl.Trim(UrlSeparator.ToCharArray()), url.Trim(UrlSeparator.ToCharArray())]);
    }

    public static string GetLogoutUrl()
    {
        string baseUrl = GetTstCloudRootUrlPath() ?? GetRootUrlPath();
        string url = "api/authentication/logout";
        const string UrlSeparator = "/";
        return string.Join(UrlSeparator, [baseUrl.Trim(UrlSeparator.ToCharArray()), url.Trim(UrlSeparator.ToCharArray())]);
    }

    /// <summary>
    /// returns the root url path - defaults to siemens production server
    /// </summary>
    public static string GetRootUrlPath(bool preferSiemensEnvironment = false)
    {
        var configuration = ServiceLocator.Current.GetInstance<IConfiguration>();
        // A connection code that does not parse falls to the enum's default value, and unknown
        // values use the same root as the live environment; the dynamic environment takes its root
        // from configuration.
        var rootUrlString = ParseConnectionCode(configuration.ConnectionCode) switch
        {
            WebConstants.Environments.SiemensLive => "https://app.selectiontool.example",
            WebConstants.Environments.SiemensStage => "https://stage.selectiontool.example",
            WebConstants.Environments.Cyravex => configuration.DynamicTstCloudUrl,
            WebConstants.Environments.CyravexLocalhost => "https://localhost:44301",
            _ => "https://app.selectiontool.example",
        };
        // With the flag set, any root outside the two hosted environments is replaced by the live
        // root; the check throws if the root is null or empty.
        if (preferSiemensEnvironment && !IsSiemensEnvironment(rootUrlString))
        {
            rootUrlString = "https://app.selectiontool.example";
        }

        return rootUrlString;
    }

    private static WebConstants.Environments ParseConnectionCode(string connectionCode)
    {
        _ = Enum.TryParse(connectionCode, out WebConstants.Environments environment);
        return environment;
    }

    /// <summary>
    /// returns the absolute url to the TST Cloud root path
    /// </summary>
    public static string GetTstCloudRootUrlPath(string? urlToUse = null)
    {
        string rootUrlString = urlToUse ?? GetRootUrlPath();
        string urlWithHttps = WithHttps(rootUrlString);
        if (string.IsNullOrEmpty(urlWithHttps))
        {
            throw new Exception("Siemens url path is not set");
        }

        IConfiguration configuration = ServiceLocator.Current.GetInstance<IConfiguration>();

        // Matching uses the https form, but the returned URL keeps the root as given. The live
        // root gets the configured BaseUrl segment appended, local and intranet hosts are returned
        // as they are, the stage root or a stage-pattern match returns the configured dynamic URL,
        // and any other host gives null.
        if (urlWithHttps.Equals("https://app.selectiontool.example", StringComparison.OrdinalIgnoreCase))
        {
            return $"{rootUrlString}/{configuration["BaseUrl"]}";
        }

        if (urlWithHttps.Equals("https://localhost:44301", StringComparison.OrdinalIgnoreCase) ||
            urlWithHttps.StartsWith("https://192.168.1.20", StringComparison.OrdinalIgnoreCase) ||
            urlWithHttps.StartsWith("https://tstweb.intranet.example", StringComparison.OrdinalIgnoreCase))
        {
            return rootUrlString;
        }

        if (urlWithHttps.Equals("https://stage.selectiontool.example", StringComparison.OrdinalIgnoreCase) || WebConstants.SiemensStageBaseUrlRegex.IsMatch(rootUrlString))
        {
            return ServiceLocator.Current.GetInstance<IConfiguration>().DynamicTstCloudUrl;
        }

        return null;
    }

    public static bool IsSiemensEnvironment(string url)
    {
        ArgumentException.ThrowIfNullOrEmpty(url);
        // Case-sensitive prefix match, unlike the case-insensitive comparisons used elsewhere in
        // this class.
        return url.StartsWith("https://app.selectiontool.example") || url.StartsWith("https://stage.selectiontool.example");
    }
}
