/*
 * Sends tracking events as JSON in HTTP POST requests. TrackEvent checks the privacy setting and
 * the payload's validity, then starts the send without waiting for it. A single HttpClient,
 * created with a User-Agent built from the app title and version, is used until Dispose.
 */
using Cyravex.Base.Settings;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Tracking.Models;
using Cyravex.Base.Tracking.Models.PageReady;
using Cyravex.ComponentModel;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;

namespace Cyravex.Base.Tracking.Services;

public sealed class TstTrackingService : TrackingService
{
    private readonly HttpClient _httpClient;
    private readonly IAppSettings _appSettings;

    public TstTrackingService(IChangeTrackingService changeTrackingService, IAppSettings appSettings) : base(changeTrackingService)
    {
        _appSettings = appSettings;
        _httpClient = new HttpClient();
        // Spaces are removed, e.g. title "My App" and version "2.1" give "MyApp/2.1"; TryParseAdd
        // skips a value it cannot parse.
        var userAgent = (appSettings.ApplicationTitle + "/" + appSettings.AppVersion).Replace(" ", string.Empty);
        _httpClient.DefaultRequestHeaders.UserAgent.TryParseAdd(userAgent);
    }

    private async Task SendTrackingRequestAsync(Models.Tracking tracking)
    {
        var json = JsonSerializer.Serialize(tracking);

        using var request = new HttpRequestMessage();
        // The configured tracking URL is used when set; a null setting falls back to the built-in
        // endpoint.
        request.RequestUri = new Uri(_appSettings.Get(AppSettingsConstants.TrackingUrl) ?? "https://tracking.example/ste/apps/tst/tpr.aspx");
        request.Method = HttpMethod.Post;
        request.Content = new StringContent(json, Encoding.UTF8, "application/json");
        try
        {
            // Send failures are swallowed, and the response status is not checked.
            await _httpClient.SendAsync(request);
        }
        catch
        { }
    }

    private bool ShouldTrack(Models.Tracking tracking)
    {
        // Declining the privacy policy blocks every event; otherwise only page-ready payloads are
        // validated, and all other payloads pass.
        return !_appSettings.PrivacyPolicyDeclined && IsTrackingObjectValid(tracking);
    }

    private bool IsTrackingObjectValid(Models.Tracking tracking)
    {
        return tracking.Data is not PageReadyTrackingData pageReadyTrackingData || pageReadyTrackingData.IsValid();
    }
    public override void TrackEvent(Models.Tracking tracking)
    {
        if (ShouldTrack(tracking))
        {
            // Not awaited, so the caller returns while the request is still running.
            SendTrackingRequestAsync(tracking);
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        _httpClient.Dispose();
    }
}
