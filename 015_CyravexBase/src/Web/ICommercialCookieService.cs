/*
 * Adds a commercial cookie container, its host and settable SSO cookies to the base cookie
 * contract.
 */
using System.Net;

namespace Cyravex.Base.Web
{
    public interface ICommercialCookieService : ICookieService
    {
        CookieContainer CommercialCookies { get; }

        CookieCollection MallSsoCookies { get; set; }

        string CommercialCookieHost { get; }
    }
}
