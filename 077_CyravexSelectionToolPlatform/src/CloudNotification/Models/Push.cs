using System.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.CloudNotification.Models
{
	/// <inheritdoc />
	[DataContract]
	public abstract class Push
	{
		protected Push()
		{
			// GetType returns the runtime subclass, so a new push carries its full name, such as
			// that of CloudProjectPush. On deserialization, the incoming "type" value replaces it.
			Type = GetType().FullName;
		}
		#region Properties

		/// <summary>
		/// Gets or sets the receiver identifier.
		/// </summary>
		[DataMember(Name = "receiverId")]
		public string ReceiverId { get; set; }

		/// <summary>
		/// Gets or sets the sender identifier.
		/// </summary>
		[DataMember(Name = "senderId")]
		public string SenderId { get; set; }

		/// <summary>
		/// Gets or sets the push type as full name.
		/// </summary>
		[DataMember(Name = "type")]
		public string Type { get; set; }
		#endregion
	}
}
