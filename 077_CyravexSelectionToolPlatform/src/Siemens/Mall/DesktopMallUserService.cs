/*
 * Mall user service for the desktop app. User information comes from a TST cloud endpoint. If the
 * request fails, the error is logged and the result is null. Sign-in is judged by whether a
 * particular cookie is present in the commercial cookie service's mall SSO cookies.
 */
using Cyravex.Base.Web;
using Cyravex.Logging;
using Siemens.UserInfo.Client.Models.Mall.Response;
using System;
using System.Threading.Tasks;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall
{
    public class DesktopMallUserService : IMallUserService
    {
        private readonly IHttpService _httpService;
        private readonly IUrlService _urlService;
        private readonly ICommercialCookieService _commercialCookieService;

        public DesktopMallUserService(IHttpService httpService, IUrlService urlService, ICommercialCookieService commercialCookieService)
        {
            _httpService = httpService;
            _urlService = urlService;
            _commercialCookieService = commercialCookieService;
        }

        public async Task<MallUserResponse> GetCurrentUserInformationAsync(string webSsoId)
        {
            var url = _urlService.GetTstCloudUrl("Api/CommercialMall/UserInformation");

            // Stays null when the request throws, so callers must handle a null response.
            MallUserResponse response = null;
            try
            {
                response = await _httpService.GetAsync<MallUserResponse>(url);
            }
            catch (Exception e)
            {
                // The URL is logged first so the following error entries can be tied to the
                // request.
                GLog.Error("Requested Url: " + url, this);
                GLog.Error(this, e);
                if (e.InnerException != null)
                {
                    GLog.Error(this, e.InnerException);
                }
            }

            return response;
        }

        /// <summary>
        /// If MallSsoCookies is null, the null-conditional makes the whole expression null, which
        /// gives false. A null lookup result also counts as not signed in.
        /// </summary>
        public bool IsSignedInToMall() => _commercialCookieService.MallSsoCookies?[".Tst.OIDC.Cookies"] != null;
    }
}
