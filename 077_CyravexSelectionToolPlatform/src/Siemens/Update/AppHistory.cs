using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
	/// <summary>
	/// The apps history
	/// </summary>
	[DataContract]
	[DebuggerDisplay("AppName={AppName}")]
	public class AppHistory
	{
		/// <summary>
		/// Gets or sets the name of the application.
		/// </summary>
		/// <value>
		/// The name of the application.
		/// </value>
		[DataMember(Name = "appname")]
		public string AppName { get; set; }

		/// <summary>
		/// Gets or sets the history.
		/// </summary>
		/// <value>
		/// The history.
		/// </value>
		[DataMember(Name = "history")]
		public IEnumerable<HistoryItem> History { get; set; }
	}
}
