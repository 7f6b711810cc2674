/*
 * Builds service URLs; apiAction defaults to null and the environment preference to false, so
 * callers can omit both.
 */
namespace Cyravex.Base.Web
{
    public interface IUrlService
    {
        string GetRootUrlPath(string apiAction = null, bool preferSiemensEnvironment = false);

        string GetRootUrlPathWithTstSuffix(string apiAction = null, bool preferSiemensEnvironment = false);

        string GetTstCloudUrl(string apiAction = null);

        string GetMallBaseUrl();
    }
}
