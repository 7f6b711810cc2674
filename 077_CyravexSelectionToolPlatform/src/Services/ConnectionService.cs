// Missing from the first commit: tells whether the cloud server answers (267 registers it for IConnectionService); it reports when the connection is lost and when it comes back.
using System;
using System.Net.Http;
using Cyravex.Base.Web;

namespace Cyravex.SelectionTool.Platform.Services;

public class ConnectionService : IConnectionService
{
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IUrlService _urlService;
    private bool? _isConnected;

    public ConnectionService(IHttpClientFactory httpClientFactory, IUrlService urlService)
    {
        _httpClientFactory = httpClientFactory;
        _urlService = urlService;
    }

    public event Action ConnectionLost;

    public event Action Connected;

    /// <summary>
    /// True when the cloud server sends any answer to a request for its root address. A change against the last check
    /// raises <see cref="Connected" /> or <see cref="ConnectionLost" />.
    /// </summary>
    public bool CheckInternetConnection()
    {
        var isConnected = CanReachServer();
        var wasConnected = _isConnected;
        _isConnected = isConnected;

        if (isConnected && wasConnected != true)
        {
            Connected?.Invoke();
        }
        else if (!isConnected && wasConnected != false)
        {
            ConnectionLost?.Invoke();
        }

        return isConnected;
    }

    private bool CanReachServer()
    {
        var url = _urlService.GetTstCloudUrl();
        if (string.IsNullOrEmpty(url))
        {
            return false;
        }

        try
        {
            using var client = _httpClientFactory.CreateClient(nameof(HttpClientName.TstCloud));
            client.Timeout = Timeout;
            using var response = client.Send(new HttpRequestMessage(HttpMethod.Get, url));
            return true;
        }
        catch (HttpRequestException)
        {
            return false;
        }
        catch (TaskCanceledException)
        {
            return false;
        }
    }
}
