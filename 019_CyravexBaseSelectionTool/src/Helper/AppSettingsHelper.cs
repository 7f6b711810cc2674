/*
 * Copies the default editor user from the app settings into the identifiable's "Editor" entry.
 */
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Helper;

public static class AppSettingsHelper
{
    public static void SetDefaultEditorUser(IAppSettings appSettings, Identifiable identifiable)
    {
        identifiable["Editor"] = appSettings.DefaultEditorUser;
    }
}
