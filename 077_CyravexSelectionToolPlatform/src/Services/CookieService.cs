// Missing from the first commit: the one cookie store of the web requests (267 maps ICookieService and ICommercialCookieService to one shared instance); the web shop's sign-in cookies are kept with it.
using System;
using System.Net;
using Cyravex.Base.Web;

namespace Cyravex.SelectionTool.Platform.Services;

public class CookieService : ICommercialCookieService
{
    private readonly IUrlService _urlService;
    private CookieContainer _cookies = new();
    private CookieCollection _mallSsoCookies;

    public CookieService(IUrlService urlService)
    {
        _urlService = urlService;
    }

    public event EventHandler<EventArgs> CookiesChanged;

    public CookieContainer CommercialCookies => _cookies;

    /// <summary>
    /// The sign-in cookies of the web shop; they are also added to the cookie store, so that the requests carry them.
    /// </summary>
    public CookieCollection MallSsoCookies
    {
        get => _mallSsoCookies;
        set
        {
            _mallSsoCookies = value;
            if (value != null)
            {
                _cookies.Add(value);
            }

            CookiesChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The host of the web shop, or null when no shop address is configured.
    /// </summary>
    public string CommercialCookieHost
    {
        get
        {
            var mallBaseUrl = _urlService.GetMallBaseUrl();
            return Uri.TryCreate(mallBaseUrl, UriKind.Absolute, out var uri) ? uri.Host : null;
        }
    }

    public CookieContainer GetCookieContainer() => _cookies;

    /// <summary>
    /// Forgets all cookies, the web shop's sign-in included.
    /// </summary>
    public void Clear()
    {
        _cookies = new CookieContainer();
        _mallSsoCookies = null;
        CookiesChanged?.Invoke(this, EventArgs.Empty);
    }
}
