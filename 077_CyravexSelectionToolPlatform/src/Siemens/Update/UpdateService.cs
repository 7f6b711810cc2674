using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Web;
using Cyravex.Business;
using Cyravex.IO;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.CloudNotification;
using Cyravex.SelectionTool.Platform.FeatureFlags.Feature;
using Cyravex.SelectionTool.Platform.Siemens.Update.Providers;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
	/// <summary>
	/// Default implementation and exceute checks, download files and the updater itself
	/// </summary>
	/// <seealso cref="IUpdateService" />
	public class UpdateService : IUpdateService
	{
		private readonly IUrlService _urlService;
		private readonly IConnectionService _connectionService;
		private readonly IFeatureService _featureService;
		private readonly IHttpService _httpService;
		private readonly IStatisticsService _statisticsService;
		private readonly IAppSettings _appSettings;
		private readonly ILocaleAppComponent _localeAppComponent;
		private readonly ICloudNotificationService _cloudNotificationService;
		private readonly IFileLocator _fileLocator;

		private readonly UpdateSystemProvider _updateProvider;

		private UpdateInformation _updateInfo;

		/// <summary>
		/// Gets a value indicating whether this instance has update.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has update; otherwise, <c>false</c>.
		/// </value>
		public bool HasUpdate { get; private set; }

		/// <summary>
		/// Gets the update information.
		/// </summary>
		public UpdateInformation UpdateInfo => _updateInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateService" /> class.
		/// </summary>
		/// <param name="httpService">The HTTP service.</param>
		/// <param name="statisticsService">The statistics service.</param>
		/// <param name="featureService">The feature service.</param>
		/// <param name="connectionService">The connection service.</param>
		/// <param name="urlService">The URL service.</param>
		/// <param name="appSettings">The application settings.</param>
		/// <param name="localeAppComponent">The locale application component.</param>
		/// <param name="cloudNotificationService">The cloud notification service.</param>
		/// <param name="fileLocator">The file locator.</param>
		public UpdateService(
			IHttpService httpService,
			IStatisticsService statisticsService,
			IFeatureService featureService,
			IConnectionService connectionService,
			IUrlService urlService,
			IAppSettings appSettings,
			ILocaleAppComponent localeAppComponent,
			ICloudNotificationService cloudNotificationService,
			IFileLocator fileLocator)
		{
			_httpService = httpService;
			_statisticsService = statisticsService;
			_featureService = featureService;
			_connectionService = connectionService;
			_urlService = urlService;
			_appSettings = appSettings;
			_localeAppComponent = localeAppComponent;
			_cloudNotificationService = cloudNotificationService;
			_fileLocator = fileLocator;
			// The provider is hard-wired here rather than injected, so every instance uses the
			// same update system.
			_updateProvider = new TstCloudSignalrUpdateSystemProvider(_httpService, _urlService, _connectionService, _appSettings, _localeAppComponent, _cloudNotificationService, _fileLocator);
			GLog.Info(this, $"The following update system is used: '{_updateProvider.UpdateSystem}'");
		}

		/// <summary>
		/// Checks the update asynchronous.
		/// </summary>
		/// <returns></returns>
		public async Task<UpdateInformation?> CheckUpdateAsync()
		{
			return await Task.Run(() =>
			{
				UpdateInformation? updateInformation = null;
				// Cleared up front, so a failed or negative check leaves UpdateInfo null.
				// HasUpdate is reset only on the version comparison path and can stay true after a
				// later failure.
				_updateInfo = null;

				try
				{
					GLog.Info(this, "Checking for updates...");

					// Reference comparison: only the exact DefaultMode instance stops the check,
					// not an equal one.
					if (ReferenceEquals(_featureService.GetMode(ReleaseModeFeature.Instance),
						Platform.FeatureFlags.Feature.ReleaseModeFeature.DefaultMode))
					{
						GLog.Info(this, "No update was made, as the feature ReleaseModeFeature is in DefaultMode");
						return null;
					} 
					
                    UpdateProgress.Invoke(UpdateSteps.Check, 0, 0);

                    if (!_connectionService.CheckInternetConnection())
                    {
	                    GLog.Info(this, "No update was made, as CheckInternetConnection was false");
	                    return null;
                    }

                    updateInformation = _updateProvider.CheckUpgradability(UpdateProgress);
                    if (updateInformation == null)
                    {
	                    GLog.Info(this, "No update was made, as no upgrade was available");
	                    return null;
                    }

					// Both versions must be parseable; a malformed or null string throws here and
					// ends in the catch as a Failed step.
					var newVersion = new System.Version(updateInformation.NewVersion!);
                    var oldVersion = new System.Version(updateInformation.Version!);

                    var statEvent = new Dictionary<string, string> { { "OldVersion", updateInformation.Version! } };
                    // Not awaited, so recording runs in the background and its failures do not
                    // affect the check.
                    _statisticsService.RecordAsync(
						GlobalConstants.StatisticsEventIds.RecordTstUpgradeRequestedInfo,
						statEvent);

                    // Equal versions count as no update, e.g. 2.1.0 against 2.1.0.
                    if (newVersion <= oldVersion)
                    {
                        updateInformation = null;
                        HasUpdate = false;

                        GLog.Info(this, $"No update was found. New version \"{newVersion}\" is older or equal current version \"{oldVersion}\"");
                        return null;
                    }

					HasUpdate = true;
					_updateInfo = updateInformation;
					GLog.Info(this, $"Update was found, new version: \"{newVersion}\" Current: \"{oldVersion}\"");
                    
                    return updateInformation;
                }
                catch (Exception e)
                {
                    // Nulled so the finally below reports Completed after the Failed event.
                    updateInformation = null;
                    UpdateProgress.Invoke(e);
                    return null;
                }
                finally
                {
	                // Always runs, even on early returns: Finished is reported when an update was
	                // found, Completed when none was.
	                UpdateProgress.Invoke(
		                updateInformation == null ? UpdateSteps.Completed : UpdateSteps.Finished,
		                100,
		                0);
                }
            });
		}

		/// <summary>
		/// Deletes the downloaded files.
		/// </summary>
		public void DeleteDownloadedFiles() => _updateProvider.DeleteDownloadedFiles();

		/// <summary>
		/// Download the update content and the updater asynchronous.
		/// </summary>
		public Task DownloadUpdateAsync() => Task.Run(() =>
		{
			try
			{
				UpdateProgress.Invoke(UpdateSteps.Download, 0, 0);
                
              
				// Without a connection this returns silently, after the Download step was
				// reported, with no closing event.
				if (!_connectionService.CheckInternetConnection())
                {
					return;
				}

				_updateProvider.DownloadUpdateContent(UpdateProgress);
			}
			catch (Exception e)
			{
				UpdateProgress.Invoke(e);
			}
		});

		/// <summary>
		/// Gets the history asynchronous.
		/// </summary>
		/// <returns></returns>
		public Task<AppHistory> GetHistory(string appName) => Task.Run(() => _updateProvider.GetHistory(appName));

		/// <summary>
		/// Tries the start updater and exit.
		/// May not working
		/// </summary>
		public void TryStartUpdaterAndExit(params string[] restartArguments)
		{
			try
            {
                UpdateProgress.Invoke(UpdateSteps.Execute, 0, 0);

				// The provider receives the confirmation delegate and the arguments used to
				// restart the application.
				var isUpdaterStarted = _updateProvider.ExecuteUpdate(
					UpdateProgress,
					ConfirmUpdateExecution,
					restartArguments);

				// Step mapping is reversed here compared with CheckUpdateAsync: a started updater
				// reports Completed.
				UpdateProgress.Invoke(
					isUpdaterStarted ? UpdateSteps.Completed : UpdateSteps.Finished,
					100,
					0);
            }
            catch (Exception e)
            {
                UpdateProgress.Invoke(e);
            }
		}

		/// <summary>
		/// Occurs when [update progress].
		/// </summary>
		public event UpdateProgressEventHandler UpdateProgress;

		/// <summary>
		/// Occurs when [confirm update execution].
		/// </summary>
		public event Func<bool> ConfirmUpdateExecution;
	}
}
