/*
 * Runs an update flow in which the server pushes the download links instead of returning them.
 * CheckUpgradability asks the server whether a newer release exists and caches the answer in
 * _updateInformation. DownloadUpdateContent then subscribes to UpdateContentPush, sends that
 * cached information together with the notification connection id, and starts a one-hour one-shot
 * timer. When the push arrives, OnUpdateContentPush stops the timer, downloads and checks the
 * source and updater packages, unpacks them into TargetUpdateFolder and writes the updater info
 * file that ExecuteUpdate later reads. If the timer fires first, OnUpdateRequestTimeout reports an
 * error, deletes the update folder and makes any late push be ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Timers;
using Cyravex.Base.Extensions;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Web;
using Cyravex.Business;
using Cyravex.IO;
using Cyravex.IO.Zip;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.CloudNotification;
using Cyravex.SelectionTool.Platform.CloudNotification.Models;
using Cyravex.SelectionTool.Platform.Siemens.Update.ValueObjects;
using Cyravex.ServiceLocation;
using Timer = System.Timers.Timer;

namespace Cyravex.SelectionTool.Platform.Siemens.Update.Providers;

/// <summary>
///     An update system that downloads updates from TST Cloud via Signalr push
/// </summary>
internal class TstCloudSignalrUpdateSystemProvider : UpdateSystemProvider
{
    private readonly ICloudNotificationService _cloudNotificationService;
    private readonly IAppSettings _appSettings;
    private readonly IConnectionService _connectionService;
    private readonly IHttpService _httpService;
    private readonly IUrlService _urlService;
    /// <summary>
    /// Set by OnUpdateRequestTimeout and cleared by StartUpdateTimeout; a push handled while it is
    /// true is dropped without downloading anything.
    /// </summary>
    private bool _isUpdateProgressTimeout;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IFileLocator _fileLocator;
    /// <summary>
    /// Holds the server answer from CheckUpgradability, later replaced by the GetUpdateContent
    /// reply; DownloadUpdateContent requires it to be non-null, and the request failure path sets
    /// it back to null.
    /// </summary>
    private UpdateInformation _updateInformation;
    /// <summary>
    /// Progress callback kept from DownloadUpdateContent so the push and timeout handlers, which
    /// run later, can still report; it is set to null after an error or a timeout so that attempt
    /// sends no further reports.
    /// </summary>
    private UpdateProgressEventHandler _updateProgress;
    /// <summary>
    /// Bounds the wait between the content request and the push; its Elapsed handler is attached
    /// only while a wait is running.
    /// </summary>
    private readonly Timer _updateProcessTimer;

    /// <summary>
    ///     Initialize this instance of <see cref="TstCloudSignalrUpdateSystemProvider" />.
    /// </summary>
    /// <param name="httpService">A service for http requests.</param>
    /// <param name="urlService">A service for read of urls.</param>
    /// <param name="connectionService">A service for accessing to latest connection settings.</param>
    /// <param name="appSettings">
    ///     A service for accessing to latest application settings.
    /// </param>
    /// <param name="localeAppComponent">
    ///     A service for a current culture.
    /// </param>
    /// <param name="cloudNotificationService">
    ///     A service for SignalR connection
    /// </param>
    /// <param name="fileLocator">
    ///     A service for a fileLocator.
    /// </param>
    public TstCloudSignalrUpdateSystemProvider(
        IHttpService httpService,
        IUrlService urlService,
        IConnectionService connectionService,
        IAppSettings appSettings,
        ILocaleAppComponent localeAppComponent,
        ICloudNotificationService cloudNotificationService,
        IFileLocator fileLocator) : base("TSTCLOUD_SIGNALR")
    {
        _httpService = httpService;
        _connectionService = connectionService;
        _appSettings = appSettings;
        _localeAppComponent = localeAppComponent;
        _cloudNotificationService = cloudNotificationService;
        _urlService = urlService;
        _fileLocator = fileLocator;

        TimeSpan oneHour = new(1, 0, 0);
        // AutoReset false makes the timer fire at most once per Start; one hour gives an Interval
        // of 3,600,000 ms.
        _updateProcessTimer = new Timer(oneHour.TotalMilliseconds) { AutoReset = false };
    }

    /// <inheritdoc />
    protected internal override UpdateInformation CheckUpgradability(UpdateProgressEventHandler updateProgress)
    {
        // Without a connection the method returns null, the same result as no update, and leaves
        // the previously cached information untouched.
        if (!_connectionService.CheckInternetConnection())
        {
            return null;
        }

        // The running entry assembly version, with edition and application title, is what the
        // server compares against to decide on an update.
        var appAssemblyService = ServiceLocator.Current.GetInstance<IAppAssemblyService>();
        var version = appAssemblyService.GetEntryAssemblyVersion();
        var updateRequest = new UpdateInformation
        {
            Version = version,
            Edition = _appSettings.ActualEdition,
            AppName = _appSettings.ApplicationTitle
        };

        // Cleared before the request so that an empty answer or a thrown request leaves no stale
        // update from an earlier check.
        _updateInformation = null;
        var url = _urlService.GetTstCloudUrl("Api/Update/HasUpdate");
        var updateInformation = _httpService.Post<UpdateInformation>(url: url, content: JsonContent.Create(updateRequest));

        // An answer only counts as an update when it carries a release token; a null reply or an
        // empty token makes the method return null.
        if (!string.IsNullOrEmpty(updateInformation?.ReleaseToken))
        {
            _updateInformation = updateInformation;
        }

        return _updateInformation;
    }

    /// <summary>
    /// Downloads one package to targetPath and validates it, throwing on any failure. With a
    /// signatureUrl, the signature is stored beside the package as targetPath plus ".tstsig",
    /// parsed as a JSON list of strings, and the archive is validated against those entries and the
    /// certificate of the installed launcher executable. Without a signatureUrl only the archive
    /// itself is validated.
    /// </summary>
    private void DownloadPackage(
        string packageUrl,
        string targetPath,
        string signatureUrl,
        HttpClientName clientName)
    {
        var signatureRequired = signatureUrl != null;
        ArgumentNullException.ThrowIfNull(packageUrl);
        if (string.IsNullOrEmpty(targetPath))
        {
            throw new ArgumentNullException(nameof(targetPath));
        }

        // The parent folder is created when missing, because the update folder may have been
        // deleted by an earlier cleanup.
        var parameter = Path.GetDirectoryName(targetPath);
        if (!Directory.Exists(parameter))
        {
            Directory.CreateDirectory(parameter);
        }

        // Both files are opened with FileShare.None and closed at the end of this block, before
        // they are read again for validation below.
        using (var client = _httpService.CreateClient(clientName))
        using (var targetFile = new FileStream(targetPath, FileMode.Create, FileAccess.Write, FileShare.None))
        using (var signatureFile = new FileStream(targetPath + ".tstsig", FileMode.Create, FileAccess.Write, FileShare.None))
        {
            var progress = new Progress<float>();
            // Wait blocks the calling thread until the download task completes, so the checks
            // below always see finished files.
            client.DownloadDataAsync(packageUrl, targetFile, progress).Wait();

            if (signatureRequired)
            {
                client.DownloadDataAsync(signatureUrl, signatureFile, progress).Wait();
            }
        }

        if (signatureRequired)
        {
            var selectionToolPath = _fileLocator.FindTstLauncherPath();
            if (!System.IO.File.Exists(selectionToolPath))
            {
                throw new Exception($"Validation error: SelectionTool.exe not found at expected path '{selectionToolPath}'");
            }

            // The certificate attached to the installed launcher executable is the reference
            // signer; CreateFromSignedFile throws when that file carries no signature.
            var attachedSelectionToolSignature = new X509Certificate2(X509Certificate.CreateFromSignedFile(selectionToolPath));
            var content = System.IO.File.ReadAllText(targetPath + ".tstsig");
            // AllowTrailingCommas lets a list that ends in a comma before the closing bracket
            // still parse.
            var serializerOptions = new JsonSerializerOptions { AllowTrailingCommas = true };
            var requiredSignatures = JsonSerializer.Deserialize<ICollection<string>>(content, serializerOptions);

            if (!System.IO.File.Exists(targetPath) || !System.IO.File.Exists(targetPath + ".tstsig"))
            {
                throw new Exception($"Downloading and local storage of the package and signature failed.(Package Path:{targetPath}, Signature Path:{targetPath}.tstsig)");
            }

            // A false result aborts with an exception; the caller's catch then deletes the update
            // folder including both files.
            if (!ZipService.ValidateArchive(new ZipProperties(archivePath: targetPath, targetPath: ""), attachedSelectionToolSignature, requiredSignatures))
            {
                throw new Exception($"The downloaded package is corrupt and/or does not match signature.(Package Path:{targetPath}, Signature Path:{targetPath}.tstsig)");
            }
        }
        else if (!System.IO.File.Exists(targetPath))
        {
            throw new Exception("Downloading and local storage of the package failed.(Package Path:" + targetPath + ")");
        }
        else if (!ZipService.ValidateArchive(new ZipProperties(archivePath: targetPath, targetPath: "")))
        {
            throw new Exception("The downloaded package is corrupt.(Package Path:" + targetPath + ")");
        }
    }

    /// <inheritdoc />
    protected internal override void DownloadUpdateContent(UpdateProgressEventHandler updateProgress)
    {
        // Throws when no update was found by CheckUpgradability first; this sits outside the try
        // block, so it reaches the caller instead of the progress callback.
        ArgumentNullException.ThrowIfNull(_updateInformation);

        // A missing connection is only logged; the caller gets neither a progress report nor an
        // exception.
        if (!_connectionService.CheckInternetConnection())
        {
            GLog.Info(this, "Internet check in update system failed.");
            return;
        }

        try
        {
            // Progress runs 35 when the request starts, 75 while waiting for the push, then 90 and
            // 100 as the two packages arrive in OnUpdateContentPush.
            updateProgress.Invoke(UpdateSteps.Download, 35, 0);

            // The handler is subscribed before the request is sent so a push answering it cannot
            // arrive without a handler; the connection id tells the server which client to push
            // to.
            _cloudNotificationService.Subscribe<UpdateContentPush>(OnUpdateContentPush);
            _updateInformation.ConnectionId = _cloudNotificationService.GetConnectionId();

            _updateProgress = updateProgress;
            try
            {
                var url = _urlService.GetTstCloudUrl("Api/Update/GetUpdateContent");
                // The reply replaces the cached information; its Version and NewVersion are later
                // written to the updater info file and used in the timeout statistics.
                var result = _httpService.Post<UpdateInformation>(url, JsonContent.Create(_updateInformation));

                _updateInformation = result;
                GLog.Info(this, "Update-Info: Update package was requested successfully.");
            }
            catch (Exception ex)
            {
                GLog.Error(this, new UpdateException($"Failed to load update content. Look at inner exception: {ex}", ex));
                _updateInformation = null;
                // On failure the subscription is removed so no push for this attempt is handled,
                // and the rethrow hands the error to the outer catch for reporting and cleanup.
                _cloudNotificationService.Unsubscribe<UpdateContentPush>(OnUpdateContentPush);
                throw;
            }

            updateProgress?.Invoke(UpdateSteps.Download, 75, 0);
            // The timeout starts only after a successful request; from here the flow continues in
            // either OnUpdateContentPush or OnUpdateRequestTimeout.
            StartUpdateTimeout(_updateProcessTimer);
        }
        catch (Exception ex)
        {
            // Failures are reported through the callback as an UpdateException rather than thrown,
            // then the update folder is deleted and the timer detached and stopped.
            var uex = new UpdateException($"Load update content failed. Look at inner exception: {ex}", ex);
            GLog.Error(this, uex);
            DeleteDownloadedFiles();
            updateProgress?.Invoke(uex);
            ResetUpdateTimeout(_updateProcessTimer);
        }
    }

    /// <inheritdoc />
    protected internal override AppHistory GetHistory(string appName)
    {
        // Returns the server history for the application, with texts requested in the current
        // culture's two-letter language code such as "en".
        if (string.IsNullOrEmpty(appName))
        {
            throw new ArgumentNullException(nameof(appName));
        }

        var url = _urlService.GetTstCloudUrl("Api/Update/GetHistory");
        var urlParameters = new Dictionary<string, string>
        {
            { "appName", appName },
            { "language", _localeAppComponent.CurrentCulture.TwoLetterISOLanguageName }
        };

        return _httpService.Get<AppHistory>(url, urlParameters);
    }

    /// <summary>
    /// Handles the single push expected per request. It unsubscribes and stops the timer first, so
    /// neither a second push nor the timeout acts on this attempt, then drops the push if the
    /// timeout already fired. Both package URLs are required; the signature URL may be empty or
    /// null, and only a null one switches signature checking off.
    /// </summary>
    private void OnUpdateContentPush(UpdateContentPush push)
    {
        _cloudNotificationService.Unsubscribe<UpdateContentPush>(OnUpdateContentPush);
        ResetUpdateTimeout(_updateProcessTimer);
        ArgumentNullException.ThrowIfNull(push);

        if (_isUpdateProgressTimeout)
        {
            return;
        }

        GLog.Info(this, "Update information are ready on the server side and tst has received the push.");
        try
        {
            if (string.IsNullOrEmpty(push.SourcePackageUrl))
            {
                throw new Exception("There is no information about the delta package in the push.");
            }

            if (string.IsNullOrEmpty(push.UpdaterPackageUrl))
            {
                throw new Exception("There is no information about the updater exe in the push.");
            }

            var updateUrls = $"Update URLs have arrived:" +
                             $"{Environment.NewLine}source-package:\t\t{push.SourcePackageUrl}" +
                             $"{Environment.NewLine}source-signature:\t{push.SourcePackageSignatureUrl}" +
                             $"{Environment.NewLine}updater-package:\t{push.UpdaterPackageUrl}";
            GLog.Info(this, updateUrls);

            // The source package is saved under a fixed name in the update folder; Unpack deletes
            // it again after extracting.
            var sourcePackagePath = Path.Combine(TargetUpdateFolder, UpdateConstants.DownloadSources);
            DownloadPackage(push.SourcePackageUrl, sourcePackagePath, push.SourcePackageSignatureUrl, HttpClientName.TstUpdateDownload);

            _updateProgress?.Invoke(UpdateSteps.Download, 90, 0);
            GLog.Info(this, "Update => source package: Download completed");

            var updaterPackage = Path.Combine(TargetUpdateFolder, UpdateConstants.DownloadUpdater);
            // The updater package gets no signature URL, so only its archive structure is
            // validated.
            DownloadPackage(push.UpdaterPackageUrl, updaterPackage, null, HttpClientName.TstUpdateDownload);

            _updateProgress?.Invoke(UpdateSteps.Download, 100, 0);
            GLog.Info(this, "Update => updater package: Download completed");

            _updateProgress?.Invoke(UpdateSteps.PrepareUpdate, 0, 0);
            Unpack(sourcePackagePath, TargetUpdateFolder, _updateProgress);
            GLog.Info(this, "Update => source package: Unpack completed");

            _updateProgress?.Invoke(UpdateSteps.PrepareUpdate, 80, 0);
            Unpack(updaterPackage, TargetUpdateFolder, _updateProgress);
            GLog.Info(this, "Update => updater package: Unpack completed");

            // The updater executable is the first file matching the AnyExe pattern anywhere under
            // the update folder whose path does not contain "plugin" in any casing; if none
            // matches, Create throws and the catch below deletes the folder.
            TstUpdaterInfosExtensions.Create(licenseConfirmationRequired: push.LicenseConfirmationRequired,
                updaterExePath: Directory.GetFiles(path: TargetUpdateFolder,
                        searchPattern: FileConstants.SearchPatterns.AnyExe,
                        searchOption: SearchOption.AllDirectories)
                    ?.FirstOrDefault(f => !f.ToLowerInvariant().Contains("plugin")),
                targetFolder: TargetUpdateFolder,
                updateSystem: UpdateSystem,
                oldVersion: _updateInformation.Version,
                newVersion: _updateInformation.NewVersion);

            _updateProgress?.Invoke(UpdateSteps.PrepareUpdate, 100, 0);
            // NeedRestart tells the caller that the info file ExecuteUpdate needs is now in place.
            _updateProgress?.Invoke(UpdateSteps.NeedRestart, 100, 0);
        }
        catch (Exception ex)
        {
            GLog.Error(this, new UpdateException($"Load update content failed. Look at inner exception: {ex}", ex));
            DeleteDownloadedFiles();
            // The exception is passed to the callback, then the callback is dropped so this
            // attempt sends nothing further.
            _updateProgress?.Invoke(ex);
            _updateProgress = null;
        }
    }

    /// <summary>
    /// Runs on a thread-pool thread, since the timer has no SynchronizingObject, when an hour
    /// passes without a push.
    /// </summary>
    private void OnUpdateRequestTimeout(object sender, ElapsedEventArgs e)
    {
        if (sender is not Timer timer)
        {
            return;
        }

        // Setting the flag makes a push handled after this point return without downloading.
        _isUpdateProgressTimeout = true;
        ResetUpdateTimeout(timer);
        // Rebuilds the interval for the message; 3,600,000 ms prints as 01:00:00.
        var timeout = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(timer.Interval));

        var ex = new UpdateException($"The update process was aborted due to inactivity (more than '{timeout}')");
        GLog.Warning(this, ex);
        _updateProgress?.Invoke(ex);
        _updateProgress = null;

        var parameters = new Dictionary<string, string>
        {
            { "OldVersion", _updateInformation.Version },
            { "NewVersion", _updateInformation.NewVersion },
            { "Message", ex.Message }
        };

        // Records the abandoned update with its old and new versions before the folder is removed.
        StatisticsService.RecordAsync(GlobalConstants.StatisticsEventIds.CheckQuick, parameters);
        DeleteDownloadedFiles();
    }

    /// <summary>
    /// Detaching before stopping keeps Elapsed subscriptions from piling up across attempts; on an
    /// idle timer both calls have no effect.
    /// </summary>
    private void ResetUpdateTimeout(Timer updateProcessTimer)
    {
        if (updateProcessTimer == null)
        {
            return;
        }

        updateProcessTimer.Elapsed -= OnUpdateRequestTimeout;
        updateProcessTimer.Stop();
    }

    /// <summary>
    /// Each call adds one Elapsed subscription, so it must be followed by one ResetUpdateTimeout
    /// before the next start, or the handler would run twice.
    /// </summary>
    private void StartUpdateTimeout(Timer timeoutTimer)
    {
        _isUpdateProgressTimeout = false;
        timeoutTimer.Elapsed += OnUpdateRequestTimeout;
        timeoutTimer.Start();
    }
}
