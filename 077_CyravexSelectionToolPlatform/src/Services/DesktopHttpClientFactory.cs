// Missing from the first commit: makes the named HTTP clients of the desktop program (HttpClientName): each sends the shared cookies; the update download client carries the update download credentials.
using System;
using System.Net.Http;
using Cyravex.Base.Web;
using Cyravex.SelectionTool.Platform.Siemens.Update;

namespace Cyravex.SelectionTool.Platform.Services;

public class DesktopHttpClientFactory : IHttpClientFactory
{
    private readonly ICookieService _cookieService;
    private readonly IUpdaterAuthProvider _updaterAuthProvider;

    public DesktopHttpClientFactory(ICookieService cookieService, IUpdaterAuthProvider updaterAuthProvider)
    {
        _cookieService = cookieService;
        _updaterAuthProvider = updaterAuthProvider;
    }

    public HttpClient CreateClient(string name)
    {
        var handler = new HttpClientHandler
        {
            CookieContainer = _cookieService.GetCookieContainer(),
            UseCookies = true
        };

        var client = new HttpClient(handler, disposeHandler: true);
        if (string.Equals(name, nameof(HttpClientName.TstUpdateDownload), StringComparison.Ordinal))
        {
            _updaterAuthProvider.AddBasicAuthTo(client);
        }

        return client;
    }
}
