/*
 * Builds the payload for project events: the project id plus the same app, page and user sections
 * as the other payloads. The services it needs come from the service locator. It has no validity
 * check, so TstTrackingService sends it whenever the privacy policy has not been declined.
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

namespace Cyravex.Base.Tracking.Models.Project;

public class ProjectTrackingData
{
    public ProjectTrackingData(string projectId, IState state, string appModule)
    {
        var stateMachineClient = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
        var appComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        var appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
        var commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
        var environmentService = ServiceLocator.Current.GetInstance<IEnvironmentService>();
        var applicationModuleService = ServiceLocator.Current.GetInstance<IApplicationMode>();
        var httpContextAccessor = ServiceLocator.Current.TryGetInstance<IHttpContextAccessor>();

        ProjectId = projectId;
        App = new AppData(appSettings, state, applicationModuleService, httpContextAccessor);
        // No technical device name is passed, so the page section carries null for it; the
        // template still follows PageData's module and URL rules.
        Page = new PageData(stateMachineClient, appComponent, state, appModule, null, httpContextAccessor);
        User = new UserData(commercialService, environmentService, appSettings.DeviceId);
    }
    [JsonPropertyName("projectID")] public string ProjectId { get; set; }
    [JsonPropertyName("app")] public AppData App { get; }
    [JsonPropertyName("page")] public PageData Page { get; }
    [JsonPropertyName("user")] public UserData User { get; }
}
