/*
 * Holds the string keys for application settings, grouped by area: views, language, recent files,
 * start view, contacts, default save locations, price sources and the tracking address.
 */
namespace Cyravex.Base.SelectionTool.Settings;

public readonly struct AppSettingsConstants
{
    /// <summary>
    /// These three view keys share the "Settings.View." prefix, and they are separate keys from
    /// StartView.
    /// </summary>
    public const string LastUsedView = "Settings.View.Last";
    public const string PortalView = "Settings.View.Portal";
    public const string ProjectView = "Settings.View.Project";

    public const string Language = "Language";

    public const string RecentFiles = "RecentFiles";
    public const string StartView = "StartView";

    public const string Contacts = "Contacts";

    /// <summary>
    /// These keys use a "FileTypes_" prefix whose strings do not match the constant names, so
    /// search by value when tracing stored settings.
    /// </summary>
    public const string DefaultSaveRecentFiles = "FileTypes_Recent";
    public const string DefaultSaveCloud = "FileTypes_Cloud";
    public const string DefaultSaveLocal = "FileTypes_Local";

    /// <summary>
    /// Both price source keys share the "Settings.PriceSource." prefix; List and User are separate
    /// entries.
    /// </summary>
    public const string DefaultPriceSourceList = "Settings.PriceSource.List";
    public const string DefaultPriceSourceUser = "Settings.PriceSource.User";

    /// <summary>
    /// Address that tracking events are posted to, in place of the tracking host.
    /// </summary>
    public const string TrackingUrl = "TrackingUrl";
}
