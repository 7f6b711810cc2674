// Missing from the first commit: the interface of DesktopMallUserService and WebMallUserService (the signed-in web shop user).
using System.Threading.Tasks;
using Siemens.UserInfo.Client.Models.Mall.Response;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall;

public interface IMallUserService
{
    Task<MallUserResponse> GetCurrentUserInformationAsync(string webSsoId);

    bool IsSignedInToMall();
}
