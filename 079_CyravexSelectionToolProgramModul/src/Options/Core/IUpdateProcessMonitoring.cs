/*
 * Contract for checking and applying updates: CheckHasUpdate runs a check, the state properties
 * expose its progress and result, and an event notifies listeners about the update process.
 */
using System;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using System.Threading.Tasks;

namespace Cyravex.SelectionTool.Program.Modules.Options.Core
{
	internal interface IUpdateProcessMonitoring
	{
		bool IsCheckingForUpdate { get; }

		string CurrentProgress { get; }

		UpdateSteps CurrentStep { get; }

		bool IsUpdateAvailable { get; }

		Task CheckHasUpdate(bool isForcedUpdate);

		Task<AppHistory> GetUpdateHistory(IAppSettings appSettings);

		void StartUpdater();

		event Action UpdateProcessChanged;
	}
}
