/*
 * Holds the address used as the receiver for feedback mail.
 */
namespace Cyravex.SelectionTool.Program.Modules.Feedback
{
	public struct Feedback
	{
		public const string EMailReceiver="feedback@vendor.example";
	}
}
