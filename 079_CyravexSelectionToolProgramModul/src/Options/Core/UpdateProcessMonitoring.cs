/*
 * Wraps an update service. It keeps the latest progress event the service reports, exposes it as
 * text and step, and raises UpdateProcessChanged on each one. CheckHasUpdate clears earlier
 * downloads and reuses cached update information unless the check is forced. It starts a download
 * when forced or when the postpone dialog returns true. StartUpdater attaches the supplied
 * progress handler and an always-true confirmation only while the updater is launched.
 */
using System;
using System.Threading.Tasks;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.SelectionTool.Platform.Siemens.Update;

namespace Cyravex.SelectionTool.Program.Modules.Options.Core
{
	internal class UpdateProcessMonitoring : IUpdateProcessMonitoring
	{
		private readonly IUpdateService _updateService;

		private readonly IAppSettings _appSettings;

		private readonly UpdateProgressEventHandler _handler;

		private readonly IPostponeUpdateService _postponeUpdateService;

		public bool IsCheckingForUpdate { get; private set; }

		public bool IsUpdateAvailable => _updateService.HasUpdate;

		public UpdateProcessMonitoring(IUpdateService updateService, IAppSettings appSettings, UpdateProgressEventHandler handler, IPostponeUpdateService postponeUpdateService)
		{
			_updateService = updateService;
			_appSettings = appSettings;
			_handler = handler;
			_postponeUpdateService = postponeUpdateService;
			updateService.UpdateProgress += OnUpdateProgress;
		}

		/// <summary>
		/// Starts as empty arguments so CurrentProgress and CurrentStep have values before the
		/// first progress event.
		/// </summary>
		private ProgressEventArgs _currentProcessStep = new ProgressEventArgs();

		private void OnUpdateProgress(ProgressEventArgs args)
		{
			_currentProcessStep = args;
			UpdateProcessChanged?.Invoke();
		}

		/// <summary>
		/// Percent 45.678 and DetailPercent 12.3 give "45.68% (12.3%)", using the current culture's
		/// decimal separator.
		/// </summary>
		public string CurrentProgress => $"{Math.Round(_currentProcessStep.Percent, 2)}% ({Math.Round(_currentProcessStep.DetailPercent, 2)}%)";

		public UpdateSteps CurrentStep => _currentProcessStep.CurrentUpdateStep;

		public Task CheckHasUpdate(bool isForcedUpdate)
		{
			void CheckUpdateProcess(bool isForced, Task<UpdateInformation> updateInfos)
			{
				// A failed or empty check returns early after clearing IsCheckingForUpdate.
				if (updateInfos == null || updateInfos.IsFaulted || updateInfos.Result == null)
				{
					IsCheckingForUpdate = false;
					return;
				}

				if (isForced)
				{
					_updateService.DownloadUpdateAsync();
				}
				else if (_postponeUpdateService.ShowPostponeDialog(updateInfos.Result))
				{
					_updateService.DownloadUpdateAsync();
				}

				IsCheckingForUpdate = false;
			}

			IsCheckingForUpdate = true;
			_updateService.DeleteDownloadedFiles();

			// Cached information is reused only for an unforced check, run on a pool thread. A
			// forced check always queries the service.
			if (_updateService.UpdateInfo != null && !isForcedUpdate)
			{
				return Task.Run(() => CheckUpdateProcess(false, Task.FromResult(_updateService.UpdateInfo)));
			}

			// ContinueWith also runs for faulted tasks, so the local function handles a failed
			// check and still clears IsCheckingForUpdate.
			return _updateService.CheckUpdateAsync().ContinueWith(updateInfos => CheckUpdateProcess(isForcedUpdate, updateInfos));
		}

		public Task<AppHistory> GetUpdateHistory(IAppSettings appSettings)
		{
			// Null settings give a completed task with a null history.
			return appSettings != null ? _updateService.GetHistory(appSettings.ApplicationTitle) : Task.FromResult<AppHistory>(null);
		}

		public void StartUpdater()
		{
			_updateService.UpdateProgress += _handler;
			// Approves every execution request the service raises during this call. Both handlers
			// are removed once TryStartUpdaterAndExit returns.
			Func<bool> confirmatioHandler = () => true;
			_updateService.ConfirmUpdateExecution += confirmatioHandler;
			_updateService.TryStartUpdaterAndExit(_appSettings?.StartParameter);
			_updateService.UpdateProgress -= _handler;
			_updateService.ConfirmUpdateExecution -= confirmatioHandler;
		}

		public event Action UpdateProcessChanged;
	}
}
