using System.Diagnostics;
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Siemens.Update.ValueObjects
{

	/// <summary>
	/// Contains all files and urls for the update. This will be be transferred over the tstoffice webservice
	/// </summary>
	[XmlRoot(ElementName = "Version", Namespace = "")]
	[DebuggerDisplay("NewVersion={NewVersion}")]
	public class OnlineUpdateData
	{
		/// <summary>
		/// Gets or sets the new version.
		/// </summary>
		/// <value>
		/// The new version.
		/// </value>
		[XmlElement(ElementName = "CurrentVersion")]
		public string NewVersion { get; set; }

		/// <summary>
		/// Gets or sets the name of the local updater file in the backup folder.
		/// </summary>
		/// <value>
		/// The new updater exe.
		/// </value>
		[XmlElement(ElementName = "NewUpdaterExe")]
		public string NewUpdaterExe { get; set; }

		/// <summary>
		/// Gets or sets the name of the sources file in the backup folder.
		/// </summary>
		/// <value>
		/// The source file.
		/// </value>
		[XmlElement(ElementName = "DownloadUrlSrc")]
		public string SrcFileName { get; set; }

		/// <summary>
		/// Gets or sets the source checksum.
		/// </summary>
		/// <value>
		/// The source checksum.
		/// </value>
		[XmlElement(ElementName = "TstArchiveChecksum")]
		public string SrcChecksum { get; set; }

		/// <summary>
		/// Gets or sets the new updater URL.
		/// </summary>
		/// <value>
		/// The new updater URL.
		/// </value>
		[XmlElement(ElementName = "NewUpdaterExeUrl")]
		public string NewUpdaterExeUrl { get; set; }

		/// <summary>
		/// Gets or sets the source URL.
		/// </summary>
		/// <value>
		/// The source URL.
		/// </value>
		[XmlElement(ElementName = "FullDownloadUrlSrc")]
		public string SrcUrl { get; set; }
	}

	/// <summary>
	/// The data contract names define the JSON layout of the infos file exchanged with the updater;
	/// renaming them breaks reading older files.
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "tstUpdaterInfos", Namespace = "")]
	[DebuggerDisplay("UpdaterWasPerformed={UpdaterWasPerformed} | UpdateSystem={UpdateSystem}")]
	public class TstUpdaterInfos
	{
		/// <summary>
		/// Gets or sets the language.
		/// </summary>
		/// <value>
		/// The language.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "language")]
		public string Language { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [license confirmation required].
		/// </summary>
		/// <value>
		/// <c>true</c> if [license confirmation required]; otherwise, <c>false</c>.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "licenseConfirmationRequired")]
		public bool LicenseConfirmationRequired { get; set; }

		/// <summary>
		/// Gets or sets the new version.
		/// </summary>
		/// <value>
		/// The new version.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "newVersion")]
		public string NewVersion { get; set; }

		/// <summary>
		/// Gets or sets the old version.
		/// </summary>
		/// <value>
		/// The old version.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "oldVersion")]
		public string OldVersion { get; set; }

		/// <summary>
		/// Gets or sets the process identifier.
		/// </summary>
		/// <value>
		/// The process identifier.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "processId")]
		public int ProcessId { get; set; }

		/// <summary>
		/// Gets or sets the process name.
		/// </summary>
		/// <value>
		/// The process name.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "processName")]
		public string ProcessName { get; set; }

		/// <summary>
		/// Gets or sets the texts.
		/// </summary>
		/// <value>
		/// The texts.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "texts")]
		public System.Collections.Generic.Dictionary<string, string> Texts { get; set; }

		/// <summary>
		/// Gets or sets the tst application directory.
		/// </summary>
		/// <value>
		/// The tst application directory.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "tstAppDirectory")]
		public string TstAppDirectory { get; set; }

		/// <summary>
		/// Gets or sets the tst arguments.
		/// </summary>
		/// <value>
		/// The tst arguments.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "tstArguments")]
		public string[] TstArguments { get; set; }

		/// <summary>
		/// Gets or sets the updater exception.
		/// </summary>
		/// <value>
		/// The updater exception.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "updaterException")]
		public string UpdaterException { get; set; }

		/// <summary>
		/// Gets or sets the updater EXE path.
		/// </summary>
		/// <value>
		/// The updater EXE path.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "updaterExePath")]
		public string UpdaterExePath { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether updater was performed required.
		/// </summary>
		/// <value>
		/// <c>true</c> if [updater was performed]; otherwise, <c>false</c>.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "updaterWasPerformed")]
		public bool UpdaterWasPerformed { get; set; }

		/// <summary>
		/// Gets or sets the update system.
		/// </summary>
		/// <value>
		/// The update system.
		/// </value>
		[System.Runtime.Serialization.DataMember(Name = "updateSystem")]
		public string UpdateSystem { get; set; }

		/// <summary>
		/// Prints this instance.
		/// </summary>
		/// <returns>Print this instance</returns>
		public string Print() => $"NewVersion: \"{NewVersion}\" OldVersion: \"{OldVersion}\" ProcessId: \"{ProcessId}\" UpdaterExePath: \"{UpdaterExePath}\" TstAppDirectory: \"{TstAppDirectory}\"";
	}
}
