/*
 * Opens the MLFBS migration wizard dialog in the project view, and is always enabled. Only
 * ModuleInProjectSelectedState leads to a dialog request, carrying that state's AppModule.
 */
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.State;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ShowMlfbsMigrationWizardCommand : ApplicationCommand
	{
		public override bool CanExecute(object parameter)
		{
			return true;
		}
		public override void Execute(object parameter)
		{
			IState currentState = StateMachineClientApplication.GetCurrentState();
			if (!(currentState is ModuleInProjectSelectedState) && !(currentState is ApplicationLoadedState) && !(currentState is ApplicationWaitingForInputState))
			{
				return;
			}
			// In the loaded or waiting-for-input states the first check passes but the text stays
			// empty, so no dialog message is sent.
			string text = string.Empty;
			if (currentState is ModuleInProjectSelectedState)
			{
				text = "Project";
			}
			if (!string.IsNullOrEmpty(text))
			{
				StateMachineClientApplication.Process(new DialogModuleSelectedTechMessage(this, "MigrateMlfbsWizard", (currentState as ApplicationModuleSelectedState)?.AppModule, text));
			}
		}
	}
}
