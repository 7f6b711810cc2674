/*
 * Mall user service for the web app. It passes the user lookup, with the given webSsoId, to
 * IUserInfoService. It treats the current request's authenticated identity as the mall sign-in.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Siemens.UserInfo.Client.Models.Mall.Response;
using Siemens.UserInfo.Client.Services;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall
{
    public class WebMallUserService : IMallUserService
    {
        private readonly IUserInfoService _userInformationService;
        private readonly IHttpContextAccessor _contextAccessor;

        public WebMallUserService(IUserInfoService userInformationService,
                                  IHttpContextAccessor contextAccessor)
        {
            _userInformationService = userInformationService;
            _contextAccessor = contextAccessor;
        }

        public Task<MallUserResponse> GetCurrentUserInformationAsync(string webSsoId) => _userInformationService.FetchUserInformationAsync(webSsoId);

        /// <summary>
        /// A missing HttpContext, User or Identity gives false. This happens, for example, when the
        /// call is made outside a request.
        /// </summary>
        public bool IsSignedInToMall() => _contextAccessor.HttpContext?.User?.Identity?.IsAuthenticated ?? false;
    }
}
