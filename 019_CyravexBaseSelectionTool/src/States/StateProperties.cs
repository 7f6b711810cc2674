/*
 * Holds string keys for application state properties, such as the active and background app
 * modules, the last module and state, the view and sub-module, and the Identifiable in focus.
 * Nested structs add the view names and the keys used by MlfbConverter. Each string equals its
 * member name, so renaming a member in code does not change the stored key.
 */
namespace Cyravex.Base.SelectionTool.States;

public readonly struct StateProperties
{
    public const string AdditionalInformation = "AdditionalInformation";
    public const string AppModule = "AppModule";
    public const string BackgroundAppModule = "BackgroundAppModule";
    public const string Identifiable = "Identifiable";
    public const string LastApplicationModule = "LastApplicationModule";
    public const string LastApplicationState = "LastApplicationState";
    public const string View = "View";
    public const string SubModule = "SubModule";

    /// <summary>
    /// These values match the last part of AppSettingsConstants' "Settings.View.Project" and
    /// "Settings.View.Portal" keys.
    /// </summary>
    public readonly struct Views
    {
        public const string Project = "Project";
        public const string Portal = "Portal";
    }

    public readonly struct MlfbConverter
    {
        public const string Graph = "Graph";
        public const string HideCancelInformation = "HideCancelInformation";
    }
}
