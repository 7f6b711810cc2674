using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
	/// <summary>
	/// A history item
	/// </summary>
	[DataContract]
	[DebuggerDisplay("Version={Version} | Live={LiveRelease}")]
	public class HistoryItem
	{
		/// <summary>
		/// Gets or sets the bugfixes.
		/// </summary>
		/// <value>
		/// The bugfixes.
		/// </value>
		[DataMember(Name = "bugfixes")]
		public string Bugfixes { get; set; }

		/// <summary>
		/// Gets or sets the features.
		/// </summary>
		/// <value>
		/// The features.
		/// </value>
		[DataMember(Name = "features")]
		public string Features { get; set; }

		/// <summary>
		/// Gets or sets the live release.
		/// </summary>
		/// <value>
		/// The live release.
		/// </value>
		[DataMember(Name = "liverelease")]
		public DateTime LiveRelease { get; set; }

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		/// <value>
		/// The version.
		/// </value>
		[DataMember(Name = "version")]
		public string Version { get; set; }
	}
}
