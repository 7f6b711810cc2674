/*
 * Builds the payload for device events: the device's technical name and id, plus the shared app,
 * page and user sections. The constructor fetches every service it needs from the service locator
 * and passes them into those sections. The HTTP context accessor is only tried, so it may be null,
 * and AppData and PageData both handle that case.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Tracking.Models.PageReady;
using Cyravex.Base.Web;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Microsoft.AspNetCore.Http;
using System.Text.Json.Serialization;

namespace Cyravex.Base.Tracking.Models.Device;

public class DeviceTrackingData
{
    [JsonPropertyName("technicalDeviceName")] public string TechnicalDeviceName { get; }
    [JsonPropertyName("deviceId")] public string DeviceId { get; }
    [JsonPropertyName("app")] public AppData App { get; }
    [JsonPropertyName("page")] public PageData Page { get; }
    [JsonPropertyName("user")] public UserData User { get; }

    public DeviceTrackingData(string technicalDeviceName, string deviceId, IState state, string appModule)
    {
        var stateMachineClient = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
        var appComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        var appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
        var commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
        var environmentService = ServiceLocator.Current.GetInstance<IEnvironmentService>();
        var applicationMode = ServiceLocator.Current.GetInstance<IApplicationMode>();
        // TryGetInstance gives null instead of failing when no accessor is registered; AppData
        // then reports the non-cloud edition and PageData skips the URL checks.
        var httpContextAccessor = ServiceLocator.Current.TryGetInstance<IHttpContextAccessor>();

        TechnicalDeviceName = technicalDeviceName;
        DeviceId = deviceId;
        App = new AppData(appSettings, state, applicationMode, httpContextAccessor);
        Page = new PageData(stateMachineClient, appComponent, state, appModule, technicalDeviceName, httpContextAccessor);
        // The user section's device id comes from app settings, not from the tracked device's
        // deviceId parameter.
        User = new UserData(commercialService, environmentService, appSettings.DeviceId);
    }
}
