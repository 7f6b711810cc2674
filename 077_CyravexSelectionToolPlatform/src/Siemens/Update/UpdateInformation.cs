using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
    /// <summary>
    /// The update information
    /// </summary>
    [DataContract]
    [DebuggerDisplay("App={AppName}, Version={Version}, New-Version={NewVersion}")]
    public class UpdateInformation
    {
        /// <summary>
        /// Gets or sets the name of the application.
        /// </summary>
        /// <value>
        /// The name of the application.
        /// </value>
        [DataMember(Name = "appName")]
        public string AppName { get; set; }

        /// <summary>
        /// Gets or sets the edition.
        /// </summary>
        /// <value>
        /// The edition.
        /// </value>
        [DataMember(Name = "edition")]
        public string Edition { get; set; }

		/// <summary>
		/// Gets or sets the hash files.
		/// </summary>
		/// <value>
		/// The hash files.
		/// </value>
		[DataMember(Name = "hashFiles")]
		public IDictionary<string, ulong> HashFiles { get; set; }

		/// <summary>
		/// Gets or sets the new version.
		/// </summary>
		/// <value>
		/// The new version.
		/// </value>
		[DataMember(Name = "newVersion")]
        public string NewVersion { get; set; }

        /// <summary>
        /// Gets or sets the release token.
        /// </summary>
        /// <value>
        /// The release token.
        /// </value>
        [DataMember(Name = "releaseToken")]
        public string ReleaseToken { get; set; }

        /// <summary>
        /// Gets or sets the connection id.
        /// </summary>
        /// <value>
        /// The connection id.
        /// </value>
        [DataMember(Name = "connectionId")]
        public string ConnectionId { get; set; }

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
