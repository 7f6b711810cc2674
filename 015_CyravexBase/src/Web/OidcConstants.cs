/*
 * Groups OpenID Connect names as const strings in nested structs: claim types, a cookie name,
 * extra request parameter names and token value keys.
 */
namespace Cyravex.Base.Web
{
    public static class OidcConstants
    {
        /// <summary>
        /// Subject is the standard OIDC sub claim, while Surname and Givenname use the same xmlsoap
        /// claim URIs as .NET's ClaimTypes.
        /// </summary>
        public struct Claims
        {
            public const string WebSsoId = "ssouid";

            public const string MallCountry = "country";

            public const string Gid = "gid";

            public const string Cred = "cred";

            public const string Subject = "sub";

            public const string Surname = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname";

            public const string Givenname = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/givenname";
        }

        public struct Cookies
        {
            public const string OidcToken = ".Tst.OIDC.Cookies";
        }

        public struct SiemensIdParameters
        {
            public const string Display = "display";

            public const string Connection = "connection";
        }

        /// <summary>
        /// access_token, refresh_token and expires_in are OAuth 2.0 token response field names.
        /// </summary>
        public struct TokenValues
        {
            public const string RefreshToken = "refresh_token";

            public const string AccessToken = "access_token";

            public const string ExpiresAt = "expires_at";

            public const string ExpiresIn = "expires_in";
        }
    }
}
