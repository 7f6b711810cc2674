/*
 * Builds and writes the TstUpdaterInfos JSON file that hands an update over to the external
 * updater. Create writes the first version right after download. PrepareForUpdater later adds the
 * running process's id and name, localized texts, language and launcher folder, then overwrites
 * the file at the same path and returns it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Platform.Siemens.Update.ValueObjects;

public static class TstUpdaterInfosExtensions
{
    public static void Create(bool licenseConfirmationRequired,
        string updaterExePath,
        string targetFolder,
        string updateSystem,
        string oldVersion,
        string newVersion)
    {
        // An empty path is rejected here because without an updater executable the file could
        // never be executed.
        if (string.IsNullOrEmpty(updaterExePath))
        {
            throw new ArgumentNullException(nameof(updaterExePath));
        }

        var updaterInfos = new TstUpdaterInfos
        {
            LicenseConfirmationRequired = licenseConfirmationRequired,
            UpdaterExePath = updaterExePath,
            UpdateSystem = updateSystem,
            OldVersion = oldVersion,
            NewVersion = newVersion
        };

        Save(updaterInfos, targetFolder);
    }

    /// <summary>
    /// Looks up every updater text id in parallel; a duplicate id in the list makes ToDictionary
    /// fail.
    /// </summary>
    private static Dictionary<string, string> GetUpdaterTexts(ITextProvider<string> textProvider)
    {
        ArgumentNullException.ThrowIfNull(textProvider);

        return UpdateConstants.TextIds.All
            .AsParallel()
            .ToDictionary(id => id,
                textProvider.GetText);
    }

    public static string PrepareForUpdater(this TstUpdaterInfos infos,
        string targetUpdateFolder,
        ITextProvider<string> textProvider,
        IFileLocator fileLocator
    )
    {
        ArgumentNullException.ThrowIfNull(textProvider);

        // The current process id and name are stored along with the other values before the file
        // is saved.
        var process = Process.GetCurrentProcess();
        infos.Texts = GetUpdaterTexts(textProvider);
        infos.ProcessId = process.Id;
        infos.ProcessName = process.ProcessName;
        // The launcher folder is derived from the launcher executable path, and the language from
        // the text provider's current culture.
        infos.TstAppDirectory = Path.GetDirectoryName(fileLocator.FindTstLauncherPath());
        infos.Language = textProvider.CurrentCulture.TwoLetterISOLanguageName;
        return Save(infos, targetUpdateFolder);
    }

    /// <summary>
    /// Requires the folder to exist instead of creating it; the file name is fixed, so each save
    /// replaces the previous file in that folder.
    /// </summary>
    public static string Save(this TstUpdaterInfos infos,
        string targetFolder)
    {
        if (string.IsNullOrEmpty(targetFolder))
        {
            throw new ArgumentNullException(nameof(targetFolder));
        }

        if (!Directory.Exists(targetFolder))
        {
            throw new DirectoryNotFoundException("Directory with name '" + targetFolder + "' was not found.");
        }

        var infosFullPath = Path.Combine(targetFolder, "TstUpdaterInfos");
        UpdateHelper.WriteJsonFileData(infosFullPath, infos);

        // The log entry is written only when a service locator has been set up.
        if (ServiceLocator.HasCurrent)
        {
            GLog.Info(infos, $"Persisting TST updater infos to \"{targetFolder}\". Info: \"{infos.Print()}\"");
        }

        return infosFullPath;
    }
}
