/*
 * Sends one node value, wrapped as an HTML form input, through the base class's SendHtml with an
 * empty second argument. Only string parameters start the transfer.
 */
using System.Net;
using System.Threading.Tasks;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public sealed class TransferDesktopDeviceToCloudCommand : TransferDesktopToCloudBaseCommand
	{
		protected override string EditionName => "DesktopToCloud_DeviceCreation";
		public override void Execute(object parameter)
		{
			if (parameter is string node)
			{
				// The work runs on the thread pool and is not awaited, so Execute returns at once
				// and errors inside it do not reach the caller.
				Task.Run(async delegate
				{
					await ExecuteAsync(node);
				});
			}
		}
		private async Task ExecuteAsync(string node)
		{
			string formInputElements = CreateFormInputElements(node);
			await SendHtml(formInputElements, "");
		}
		private static string CreateFormInputElements(string node)
		{
			// HtmlEncode escapes the value so it cannot close the attribute; for example a"b
			// becomes a&quot;b.
			return "<input type=\"node\" name=\"node\" id=\"node\" value=\"" + WebUtility.HtmlEncode(node) + "\">";
		}
	}
}
