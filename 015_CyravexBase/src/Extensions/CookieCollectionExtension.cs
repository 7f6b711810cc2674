/*
 * Merges Set-Cookie response headers into an existing cookie collection. It returns a new
 * collection in which each known cookie either keeps its old value or takes the value from its
 * matching header, with the old domain and path. Set-Cookie headers for names not already in the
 * collection are ignored.
 */
using System.Net;
using System.Net.Http;

namespace Cyravex.Base.Extensions
{
    public static class CookieCollectionExtension
    {
        public static CookieCollection UpdateCookiesWithHttpResponse(this CookieCollection cookies, HttpResponseMessage response)
        {
            // A null response, or one without Set-Cookie headers, returns the same collection
            // instance rather than a copy.
            if (response == null) return cookies;

            if (!response.Headers.TryGetValues("Set-Cookie", out var setCookies))
                return cookies;

            // The input collection is left unchanged; only this new collection receives the
            // updated cookies.
            var updatedCookies = new CookieCollection();

            foreach (Cookie cookie in cookies)
            {
                // Matching is by exact name; the first header that starts with the cookie name
                // followed by '=' wins.
                var setCookie = setCookies.FirstOrDefault(c => c.StartsWith(cookie.Name + "="));
                if (string.IsNullOrEmpty(setCookie))
                {
                    updatedCookies.Add(cookie);
                    continue;
                }

                // Only the value before the first ';' is kept. For example, header "sid=abc;
                // Path=/" for cookie "sid" gives Substring(4) = "abc; Path=/", which splits to
                // "abc".
                var value = setCookie.Substring(cookie.Name.Length + 1).Split(';')[0];
                updatedCookies.Add(Web.CookieHelper.CreateCookie(cookie.Name, value, cookie.Domain, cookie.Path));
            }

            return updatedCookies;
        }
    }
}
