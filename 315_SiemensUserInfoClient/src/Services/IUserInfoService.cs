// Missing from the first commit: the service that fetches the web shop user behind a sign-in id (WebMallUserService calls it; the web host hands it in).
using Siemens.UserInfo.Client.Models.Mall.Response;

namespace Siemens.UserInfo.Client.Services;

public interface IUserInfoService
{
    Task<MallUserResponse> FetchUserInformationAsync(string webSsoId);
}
