/*
 * Opens the tutorials web page through the command helper and is always enabled.
 */
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ShowTutorialsCommand : ApplicationCommand
	{
		private const string TutorialsUrl = "www.vendor.example/tst-tutorials";
		public override bool CanExecute(object parameter)
		{
			return true;
		}
		public override void Execute(object parameter)
		{
			ApplicationCommandHelper.StartUrl(TutorialsUrl);
		}
	}
}
