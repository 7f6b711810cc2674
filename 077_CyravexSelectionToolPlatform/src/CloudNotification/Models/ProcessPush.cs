using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.CloudNotification.Models
{
	/// <inheritdoc />
	[DataContract]
	public class ProcessPush : Push
	{
		#region Properties

		/// <summary>
		/// Gets or sets the context.
		/// </summary>
		[DataMember(Name = "context")]
		public string Context { get; set; }

		/// <summary>
		/// Gets or sets the detail message.
		/// </summary>
		[DataMember(Name = "detailMessage")]
		public string DetailMessage { get; set; }

		/// <summary>
		/// Gets or sets the detail percent.
		/// </summary>
		[DataMember(Name = "detailPercent")]
		public double DetailPercent { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="ProcessPush"/> is finished.
		/// </summary>
		[DataMember(Name = "finished")]
		public bool Finished { get; set; }

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		[DataMember(Name = "message")]
		public string Message { get; set; }

		/// <summary>
		/// Gets or sets the percent.
		/// </summary>
		[DataMember(Name = "percent")]
		public double Percent { get; set; }
		#endregion
	}
}
