/*
 * Describes the page an event happened on: country, language, template, URL and technical device
 * name. The constructor first applies two overrides: a request URL containing "create" forces the
 * projects module, and having no state and no module means the start module. It then looks the
 * module up in the fixed table and, failing that, in the configurator list. When neither lookup
 * matches, Template stays null, and PageReadyTrackingData treats that as invalid.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.State;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System;

namespace Cyravex.Base.Tracking.Models.PageReady;

public class PageData
{
    /// <summary>
    /// Keys are module names and are matched case-sensitively; several modules can share one
    /// template, e.g. both "PortalStartModule" and "ProjectView" map to "Start".
    /// </summary>
    private static readonly Dictionary<string, string> PageTemplates = new()
    {
        { "PortalStartModule", "Start" },
        { "ProjectView", "Start" },
        { "NewDevice", "New-Device" },
        { "Projects", "Solutions" },
        { "LogicalNetworkConfigurator", "Nets" },
        { "OrderList", "Order-List" },
        { "ProductSearch", "Global-Search" },
        { "Options", "Settings" },
        { "EquipmentIdentifier", "PlantLocations" },
        { "Dc24VoltConfigurator", "DC24V" },
        { "ExportTasks", "ExportTasks" },
        { "Desktop.Plugin.Modules.Axis.SizerDriveOverviewModule", "DriveViews" },
        { "Cyravex.Tst.Product.SafetyEvaluation.Plugin.SafetyMainModule", "SafetyEvaluation" },
        { "Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules.MainCircuitBasicViewSubModule", "MainCircuitView" }
    };

    /// <summary>
    /// Settable so that PageReadyTrackingData can clear it on pages other than device
    /// configuration.
    /// </summary>
    [JsonPropertyName("technicalDeviceName")] public string TechnicalDeviceName { get; set; }

    public PageData(IStateMachineClientBusiness clientBusiness, ILocaleAppComponent appComponent, IState state, string appModule, string technicalDeviceName, IHttpContextAccessor httpContextAccessor)
    {
        var selectedDevice = clientBusiness.GetSelectedDevice();
        // Country is "CN" only for a selected device of that one type id; no selection, or any
        // other type, gives "WW".
        Country = selectedDevice?.DeviceTypeId == "RackIpc3000" ? "CN" : "WW";

        Language = appComponent.CurrentCulture.TwoLetterISOLanguageName;
        // The URL is lower-cased and matched for "create" anywhere in it, so any URL containing
        // "Create" switches to module "Projects" and template "Solutions", overriding the module
        // that was passed in.
        if (httpContextAccessor?.HttpContext != null && httpContextAccessor.HttpContext.Request.GetDisplayUrl().ToLower().Contains("create"))
        {
            appModule = "Projects";
        }

        // Defaults to the start page only when there is no state; with a state but no module, a
        // null appModule leaves the template empty.
        if (state == null && string.IsNullOrEmpty(appModule))
        {
            appModule = "PortalStartModule";
        }

        if (appModule != null && PageTemplates.TryGetValue(appModule, out string pageTemplate))
        {
            Template = pageTemplate;
        }
        else if(TryGetConfiguratorTemplate(appModule, out string configTemplate))
        {
            Template = configTemplate;
        }

        TechnicalDeviceName = technicalDeviceName;
        // Url is null when there is no HTTP context.
        Url = httpContextAccessor?.HttpContext?.Request.GetDisplayUrl();       
    }

    /// <summary>
    /// Sixteen configurator module names all map to the device-config template; a null or unknown
    /// name returns false with an empty template, and the caller then leaves Template unset.
    /// </summary>
    private static bool TryGetConfiguratorTemplate(string moduleName, out string templateName)
    {
        switch (moduleName)
        {
            case "IdentConfigurator":
            case "DcUsvConfigurator":
            case "IwlanConfigurator":
            case "PsuConfigurator":
            case "IpcConfigurator":
            case "SimaticNetSoftwareConfigurator":
            case "NetworkManagementAndDiagnosticsConfigurator":
            case "TelecontrolConfigurator":
            case "SemanticNetConfigurator":
            case "ConfigurationWizard":
            case "ProductsConfigurator":
            case "DalrilinInfeedConfigurator":
            case "MallProductsConfigurator":
            case "DalrilinConfigurator":
            case "SidoorConfigurator":
            case "ModularDeviceConfigurator":
                templateName = Constants.DeviceConfig;
                return true;
            default:
                templateName = string.Empty;
                return false;
        }
    }

    [JsonPropertyName("country")] public string Country { get; }
    [JsonPropertyName("language")] public string Language { get; }
    [JsonPropertyName("template")] public string Template { get; }
    [JsonPropertyName("url")] public string Url { get; }
}
