/*
 * Describes the running application for tracking payloads: its live or stage status, edition, view
 * and entry assembly version. Status and edition share one try/catch, and view and version each
 * have their own. A failing lookup therefore leaves a default, null or empty value instead of
 * throwing out of the event being built.
 */
using Cyravex.Base.Settings;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.App;
using Cyravex.Reflection;
using Cyravex.State;
using Microsoft.AspNetCore.Http;
using System.Text.Json.Serialization;

namespace Cyravex.Base.Tracking.Models.PageReady;

public class AppData
{
    private const string Portal = "ix";
    private const string Project = "project";

    [JsonPropertyName("edition")] public string Edition { get; private set; }
    [JsonPropertyName("status")] public string Status { get; private set; }
    [JsonPropertyName("version")] public string Version { get; private set; }
    [JsonPropertyName("view")] public string View { get; private set; }

    public AppData(IAppSettings appSettings, IState state, IApplicationMode appMode, IHttpContextAccessor httpContextAccessor)
    {
        try
        {
            // Status is "live" only when the root URL starts with the production prefix; any other
            // root, or an exception while reading it, gives "stage". If the lookup throws, Edition
            // is never assigned and stays null.
            Status = WebConnectionConstants.GetRootUrlPath(false).StartsWith("https://selectiontool.example") ? "live" : "stage";
            Edition = httpContextAccessor != null ? "TSTcloud" : "TST";
        }
        catch (Exception)
        {
            Status = "stage";
        }

        SetView(appSettings, state, appMode);
        SetVersion();
    }

    /// <summary>
    /// Resolution order: ASP.NET mode always gives the portal view, then the current state decides,
    /// then the start-view settings apply when there is no state. A state of another type or an
    /// unknown StartView leaves View null, and any exception sets it to empty.
    /// </summary>
    private void SetView(IAppSettings appSettings, IState state, IApplicationMode appMode)
    {
        try
        {
            if (appMode.IsAspNetApplication)
            {
                View = Portal;
            }
            else if (state != null)
            {
                switch (state)
                {
                    case ModuleInProjectSelectedState:
                        View = Project;
                        break;
                    case ModuleInPortalSelectedState moduleInPortalSelectedState:
                        View = moduleInPortalSelectedState.AppModule == "ProjectView" ? Project : Portal;
                        break;
                    case ModuleInDialogSelectedState dialogState:
                        View = dialogState.View;
                        break;
                }
            }
            else if (state == null)
            {
                switch (appSettings.StartView)
                {
                    case "Settings.View.Portal":
                        View = Portal;
                        break;
                    case "Settings.View.Project":
                        View = Project;
                        break;
                    case "Settings.View.Last":
                        // Example: StartView "Settings.View.Last" with LastView
                        // "Settings.View.Portal" gives the portal view; any other LastView,
                        // including null, falls back to the project view.
                        View = appSettings.LastView switch
                        {
                            "Settings.View.Portal" => Portal,
                            "Settings.View.Project" => Project,
                            _ => Project
                        };
                        break;
                }
            }
        }
        catch (Exception)
        {
            View = string.Empty;
        }
    }

    private void SetVersion()
    {
        try
        {
            Version = AssemblyHelper.GetEntryAssembly().GetAssemblyVersion();
        }
        catch (Exception)
        {
            Version = string.Empty;
        }
    }
}
