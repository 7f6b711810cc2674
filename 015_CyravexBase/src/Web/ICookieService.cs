/*
 * Hands out a cookie container, clears cookies, and raises CookiesChanged with plain EventArgs.
 */
using System;
using System.Net;

namespace Cyravex.Base.Web
{
    public interface ICookieService
    {
        CookieContainer GetCookieContainer();

        void Clear();

        event EventHandler<EventArgs> CookiesChanged;
    }
}
