using System.Net;

namespace Cyravex.Base.Web
{
    /// <summary>
    /// Builds cookies for the web connection.
    /// </summary>
    public static class CookieHelper
    {
        public static Cookie CreateCookie(string name, string value, string domain, string path)
        {
            return new Cookie(name, value, path, domain);
        }
    }
}
