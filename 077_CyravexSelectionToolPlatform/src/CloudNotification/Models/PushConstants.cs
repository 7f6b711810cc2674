namespace Cyravex.SelectionTool.Platform.CloudNotification.Models;

/// <summary>
/// Constants for push property names.
/// </summary>
public struct PushConstants
{
	/// <summary>
	/// Constants for push property names.
	/// </summary>
	public struct Property
	{
		/// <summary>
		/// The type:  Push.
		/// </summary>
		public const string Type = "type";
		/// <summary>
		/// The sender:  Push.
		/// </summary>
		public const string SenderId = "senderId";
		/// <summary>
		/// The receive:  Push.
		/// </summary>
		public const string ReceiverId = "receiverId";
	}
}
