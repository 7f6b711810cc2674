using System.Collections.Generic;
using Cyravex.IO;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
	/// <summary>
	/// Constants defined for the update
	/// </summary>
	internal struct UpdateConstants
	{
		/// <summary>
		/// The update folder
		/// </summary>
		public const string UpdateFolder = "Updates";

		/// <summary>
		/// The tst updater
		/// </summary>
		public const string TstUpdater = "TstUpdater.exe";

		/// <summary>
		/// The tst updater infos file
		/// </summary>
		public const string TstUpdaterInfosFile = "TstUpdaterInfos";

		/// <summary>
		/// The download sources
		/// </summary>
		public static readonly string DownloadSources = $"Sources{FileConstants.Extensions.Zip}";

		/// <summary>
		/// The download updater
		/// </summary>
		public static readonly string DownloadUpdater = $"TstUpdater{FileConstants.Extensions.Zip}";

		/// <summary>
		/// The text ids for the update.
		/// </summary>
		public struct TextIds
		{
			/// <summary>
			/// Gets all.
			/// </summary>
			/// <value>
			/// All.
			/// </value>
			public static IEnumerable<string> All
			{
				// Iterator property: each access builds a fresh sequence, so enumerating it twice
				// yields the ids twice over rather than reusing a list.
				get
				{
					yield return "Updater.Close";
					yield return "Updater.DownloadManually";
					yield return "Updater.Header";
					yield return "Updater.NotSupportedWindows";
					yield return "Updater.Progress.Completed";
					yield return "Updater.Progress.Init";
					yield return "Updater.Progress.SpiceCad.Add";
					yield return "Updater.Progress.SpiceCad.Backup";
					yield return "Updater.Progress.SpiceCad.Delete";
					yield return "Updater.Progress.TstCloud.Add";
					yield return "Updater.Progress.TstCloud.Delete";
					yield return "Updater.Progress.TstCloud.Edit";
					yield return "Updater.Progress.TstCloud.ClearCache";
					yield return "Updater.SendException";
					yield return "Updater.ShowException";
					yield return "Updater.SubHeader";
					yield return "Updater.Title";
					yield return "Updater.TstDirectDownload";
					yield return "Updater.Ca01.TstUpdaterText";
					yield return "Updater.Ca01.TstUpdaterTitle";
				}
			}
		}

		/// <summary>
		/// The defined update arguments
		/// </summary>
		public struct UpdaterArguments
		{
			/// <summary>
			/// The process identifier argument
			/// </summary>
			public const string ProcessId = "-pid";

			/// <summary>
			/// The process name argument
			/// </summary>
			public const string ProcessName = "-processName";

			/// <summary>
			/// The TST arguments
			/// </summary>
			public const string TstArguments = "-tstArguments";
		}
	}
}
