using System;
using System.Threading.Tasks;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
	/// <summary>
	/// Discomfort-free mode for the update service
	/// </summary>
	public class DummyUpdateService : IUpdateService
	{
		/// <summary>
		/// Gets a value indicating whether this instance has update.
		/// </summary>
		public bool HasUpdate => false;

		/// <summary>
		/// Gets the update information.
		/// </summary>
		public UpdateInformation UpdateInfo => null;

		/// <summary>
		/// Checks the update.
		/// </summary>
		/// <returns></returns>
		public Task<UpdateInformation> CheckUpdateAsync() => Task.FromResult((UpdateInformation) null);

		/// <summary>
		/// Deletes the downloaded files.
		/// </summary>
		public void DeleteDownloadedFiles() { }

		/// <summary>
		/// Downloads the update asynchronous.
		/// </summary>
		/// <returns></returns>
		public Task DownloadUpdateAsync() => Task.FromResult<object?>(null);

		/// <summary>
		/// Gets the history asynchronous.
		/// </summary>
		/// <returns></returns>
		public Task<AppHistory> GetHistory(string appName) => Task.FromResult((AppHistory) null);

		/// <summary>
		/// Tries the start updater and exit.
		/// </summary>
		public void TryStartUpdaterAndExit(params string[] restartArguments) { }

		/// <summary>
		/// Occurs when [update progress].
		/// </summary>
		public event UpdateProgressEventHandler UpdateProgress
		{
			// Handlers are discarded, so subscribers never receive progress from this
			// implementation.
			add { }
			remove { }
		}

		/// <summary>
		/// Occurs when [confirm update execution].
		/// </summary>
		public event Func<bool> ConfirmUpdateExecution
		{
			// Handlers are discarded; no confirmation is ever requested.
			add { }
			remove { }
		}
	}
}
