/*
 * Reports which environment the program runs in and gives its base URL.
 */
namespace Cyravex.Base.Web
{
    public interface IEnvironmentService
    {
        bool IsIntranet();

        bool IsSiemensEnvironment();

        WebConstants.Environments GetEnvironment();

        string GetBaseUrl();
    }
}
