/*
 * Builds the payload for page-ready events from located services, combining the app, page and user
 * sections with optional search data. The constructor fills every section, and IsValid then
 * decides whether the event may be sent. TstTrackingService checks IsValid for this payload type
 * before posting it.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Web;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Microsoft.AspNetCore.Http;
using System.Text.Json.Serialization;

namespace Cyravex.Base.Tracking.Models.PageReady;

public class PageReadyTrackingData
{
    [JsonPropertyName("app")] public AppData App { get; }
    [JsonPropertyName("page")] public PageData Page { get; }
    [JsonPropertyName("search")] public SearchData Search { get; }
    [JsonPropertyName("user")] public UserData User { get; }

    public PageReadyTrackingData(IState state, string appModule, string searchTerm, int resultCount, string technicalDeviceName)
    {
        var stateMachineClient = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
        var appComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        var appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
        var commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
        var environmentService = ServiceLocator.Current.GetInstance<IEnvironmentService>();
        var applicationMode = ServiceLocator.Current.GetInstance<IApplicationMode>();
        var httpContextAccessor = ServiceLocator.Current.TryGetInstance<IHttpContextAccessor>();

        App = new AppData(appSettings, state, applicationMode, httpContextAccessor);
        Page = new PageData(stateMachineClient, appComponent, state, appModule, technicalDeviceName, httpContextAccessor);
        User = new UserData(commercialService, environmentService, appSettings.DeviceId);
        // Search data is attached only for a non-blank term; the result count is kept as given,
        // including zero.
        Search = string.IsNullOrWhiteSpace(searchTerm) ? null : new SearchData(searchTerm, resultCount);

        // The technical device name is reported only on the device-config page; for every other
        // template, including a null one, it is set to null.
        if (Page.Template != Constants.DeviceConfig)
        {
            Page.TechnicalDeviceName = null;
        }
    }

    /// <summary>
    /// Invalid when no template was resolved, or on the global search page without search data;
    /// e.g. template "Global-Search" with the term "  " fails because Search is null.
    /// </summary>
    public bool IsValid()
    {
        if (string.IsNullOrWhiteSpace(Page.Template))
        {
            return false;
        }
        if (Page.Template == Constants.GlobalSearch && Search == null)
        {
            return false;
        }
        return true;
    }
}
