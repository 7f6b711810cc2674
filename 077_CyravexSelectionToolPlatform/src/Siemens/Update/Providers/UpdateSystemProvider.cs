/*
 * Holds the parts every update provider shares: the update folder, cleanup, unpacking and starting
 * the external updater. The constructor resolves its services from the service locator and creates
 * an Updates folder beside the entry assembly as TargetUpdateFolder. Subclasses implement the
 * check, download and history calls, and their download is expected to leave a TstUpdaterInfos
 * file in that folder. ExecuteUpdate reads that file to decide between starting the updater
 * process and recording a failed earlier run, then clears the folder whenever no updater was
 * started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.IO;
using Cyravex.IO.Zip;
using Cyravex.Logging;
using Cyravex.Reflection;
using Cyravex.SelectionTool.Platform.Siemens.Update.ValueObjects;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Platform.Siemens.Update.Providers;

/// <summary>
///     Consists of common methods of all update system provider implementations.
/// </summary>
internal abstract class UpdateSystemProvider
{
    private readonly ITextProvider<string> _textProvider;
    private readonly IFileLocator _fileLocator;

    internal readonly IAppSettings AppSettings;
    internal readonly IStatisticsService StatisticsService;
    internal readonly IZipService ZipService;
    /// <summary>
    /// Absolute path of the Updates folder under the entry assembly folder; set by Init and deleted
    /// as a whole by DeleteDownloadedFiles and ExecuteUpdate.
    /// </summary>
    internal string TargetUpdateFolder;

    /// <summary>
    /// The system name is stored as UpdateSystem, which ends up as the update source in statistics
    /// and in the updater info file, so null or empty is rejected.
    /// </summary>
    protected UpdateSystemProvider(string updateSystem)
    {
        if (string.IsNullOrEmpty(updateSystem))
        {
            throw new ArgumentNullException(nameof(updateSystem));
        }

        UpdateSystem = updateSystem;

        var locator = ServiceLocator.Current;
        _textProvider = locator.GetInstance<ITextProvider<string>>();
        ZipService = locator.GetInstance<IZipService>();
        AppSettings = locator.GetInstance<IAppSettings>();
        StatisticsService = locator.GetInstance<IStatisticsService>();
        _fileLocator = locator.GetInstance<IFileLocator>();
        // Init runs inside the base constructor, before any subclass constructor body, and uses
        // only state set above.
        Init();
    }

    protected internal string UpdateSystem { get; }

    /// <summary>
    ///     Deletes downloaded update files.
    /// </summary>
    public void DeleteDownloadedFiles()
    {
        // Deletes the whole folder recursively; failures are only logged so this cleanup never
        // hides the error that triggered it.
        try
        {
            if (Directory.Exists(TargetUpdateFolder))
            {
                Directory.Delete(TargetUpdateFolder, true);
            }
        }
        catch (Exception ex)
        {
            GLog.Error(this, new UpdateException("Removing potentially corrupt update files failed.", ex));
        }
    }

    /// <summary>
    ///     Executes an available update.
    /// </summary>
    /// <param name="updateProgress"></param>
    /// <param name="confirmUpdateExecution">
    ///     A callback function to ask the user if the TST Launcher is actually allowed to perform the update.
    ///     This can happen if there are unsaved changes, for example.
    /// </param>
    /// <param name="startupEventArgs">
    ///     Startup event arguments (args) of the current application instance.
    ///     These args will be passed over to a subsequent application instance.
    /// </param>
    /// <returns>
    ///     <c>true</c> if the application has to end as a pending update will be executed afterwards. Otherwise, <c>false</c>.
    /// </returns>
    protected internal virtual bool ExecuteUpdate(UpdateProgressEventHandler updateProgress,
        Func<bool> confirmUpdateExecution, params string[] startupEventArgs)
    {
        var updaterInfosFileFullPath = Path.Combine(TargetUpdateFolder, "TstUpdaterInfos");
        // if there is no info file, the is no update to execute
        if (!System.IO.File.Exists(updaterInfosFileFullPath))
        {
            return false;
        }

        var updaterInfos = UpdateHelper.ReadJsonFileData<TstUpdaterInfos>(updaterInfosFileFullPath);
        try
        {
            // True when the file could not be read into an object or UpdaterWasPerformed is true;
            // a readable file of that kind is recorded as a failed upgrade. Only
            // UpdaterWasPerformed false leads to starting the updater.
            if (updaterInfos is not { UpdaterWasPerformed: false })
            {
                if (updaterInfos != null)
                {
                    var statisticsParameters = new Dictionary<string, string>
                    {
                        { "OldVersion", updaterInfos.OldVersion },
                        { "NewVersion", updaterInfos.NewVersion },
                        { "Source", updaterInfos.UpdateSystem },
                        { "Message", updaterInfos.UpdaterException }
                    };

                    StatisticsService.RecordAsync(GlobalConstants.StatisticsEventIds.UpgradeFailed, statisticsParameters);
                    if (updaterInfos.LicenseConfirmationRequired)
                    {
                        // LicenseConsidered is reset when the failed update had required license
                        // confirmation.
                        AppSettings.LicenseConsidered = false;
                    }

                    if (!string.IsNullOrEmpty(updaterInfos.UpdaterException))
                    {
                        GLog.Error(updaterInfos.UpdaterException, this);
                    }
                }
            }
            else
            {
                if (confirmUpdateExecution == null)
                {
                    throw new NullReferenceException("The event 'confirmUpdateExecution' has no handler.");
                }

                // When the callback declines, the file stays and false is returned, so the same
                // update can be offered again on the next call.
                if (!confirmUpdateExecution())
                {
                    return false;
                }

                // Each startup argument is wrapped in double quotes, so my file.tst becomes "my
                // file.tst", keeping arguments with spaces intact.
                updaterInfos.TstArguments = startupEventArgs != null
                    ? startupEventArgs.Select(arg => $"\"{arg}\"").ToArray()
                    : null;
                // True tells the caller to exit; StartTstUpdater throws on failure, which the
                // catch below logs before the folder is cleared.
                return StartTstUpdater(updaterInfos);
            }
        }
        catch (Exception ex)
        {
            GLog.Error(this,
                new UpdateException($"Execute update failed. \r\nUpdaterException: {updaterInfos?.UpdaterException}\r\n\r\nLook at inner exception: {ex}",
                    ex));
        }

        // Reached after a recorded failure or a failed start: the folder is removed while progress
        // reports step Execute at 90 with the sub-progress scaled by 100, so 0.5 reports 50.
        DirectoryHelper.DeleteAll(TargetUpdateFolder,
            progress => updateProgress.Invoke(UpdateSteps.Execute, 90, progress * 100));

        return false;
    }

    private void Init()
    {
        var entryPath = AssemblyHelper.GetEntryAssemblyFolder();
        // Relative to the entry assembly folder, so every provider instance uses the same update
        // folder.
        TargetUpdateFolder = Path.Combine(entryPath, "Updates");

        if (!Directory.Exists(TargetUpdateFolder))
        {
            Directory.CreateDirectory(TargetUpdateFolder);
        }
    }

    /// <summary>
    ///     Starts the TIA Selection Tool Updater.
    /// </summary>
    /// <returns></returns>
    internal bool StartTstUpdater(TstUpdaterInfos updaterInfos)
    {
        // Throws a plain argument error before the try, so only the failures inside are wrapped as
        // UpdateException.
        ArgumentNullException.ThrowIfNull(updaterInfos);

        try
        {
            var path = updaterInfos.UpdaterExePath;
            if (string.IsNullOrEmpty(path))
            {
                throw new Exception("Path of updater is not set.");
            }

            if (!System.IO.File.Exists(path))
            {
                throw new FileNotFoundException("Updater with name '" + path + "' exe not found", path);
            }

            // Both executable path and parameters are escaped before the process start so paths
            // with spaces stay one argument.
            path = UpdateHelper.EscapePath(path);

            // PrepareForUpdater enriches the infos, rewrites the file and returns its path, which
            // becomes the updater's parameter.
            var parameters = updaterInfos.PrepareForUpdater(TargetUpdateFolder, _textProvider, _fileLocator);
            parameters = UpdateHelper.EscapePath(parameters);
            ProcessHelper.StartProcess(path, parameters);

            var statisticsParameters = new Dictionary<string, string>
            {
                { "OldVersion", updaterInfos.OldVersion },
                { "NewVersion", updaterInfos.NewVersion },
                { "Source", updaterInfos.UpdateSystem }
            };

            StatisticsService.RecordAsync(GlobalConstants.StatisticsEventIds.ExecuteUpdate, statisticsParameters);

            // True means the updater was launched and the application should end.
            return true;
        }
        catch (Exception ex)
        {
            // Every failure here is logged and rethrown wrapped as UpdateException, so callers see
            // one exception type.
            var exceptionToThrow =
                new UpdateException($"TIA Selection Tool Updater could not start. Look at inner exception: {ex}", ex);
            GLog.Error(this, exceptionToThrow);
            throw exceptionToThrow;
        }
    }

    /// <summary>
    ///     Unpack an archive to a target folder.
    /// </summary>
    /// <param name="source">The archive source.</param>
    /// <param name="targetFolder">Path of the target folder.</param>
    /// <param name="unpackProgress">progress callback for UI</param>
    protected void Unpack(string source, string targetFolder, UpdateProgressEventHandler unpackProgress)
    {
        if (string.IsNullOrEmpty(source))
        {
            throw new ArgumentNullException(nameof(source));
        }

        if (string.IsNullOrEmpty(targetFolder))
        {
            throw new ArgumentNullException(nameof(targetFolder));
        }

        // The callback gets a null main percentage and the entry ratio as percent; 30 of 120
        // entries reports 25.
        var zipProperties = new ZipProperties(source, targetFolder)
        {
            ProgressUnpack = (currentCount, sumCount) => unpackProgress?.Invoke(UpdateSteps.PrepareUpdate, null, currentCount / (double)sumCount * 100)
        };

        ZipService.UnpackArchive(zipProperties);
        // The archive is deleted only after UnpackArchive returns; if that throws, the archive
        // stays in place.
        System.IO.File.Delete(source);
    }

    /// <summary>
    ///     Check if updates available
    /// </summary>
    /// <param name="updateProgress"></param>
    /// <returns></returns>
    protected internal abstract UpdateInformation CheckUpgradability(UpdateProgressEventHandler updateProgress);

    /// <summary>
    ///     Download downloads the (known) update content of the server to the local update-folder.
    /// </summary>
    /// <remarks>
    ///     If the package can be executed, <see cref="ExecuteUpdate" /> should be called.
    /// </remarks>
    protected internal abstract void DownloadUpdateContent(UpdateProgressEventHandler updateProgress);

    /// <summary>
    ///     Gets update history of <paramref name="appName" />.
    /// </summary>
    /// <param name="appName">Name of the application.</param>
    /// <returns></returns>
    protected internal abstract AppHistory GetHistory(string appName);
}
