/*
 * Opens the Settings dialog in the project view, passing the selected module from
 * ModuleInProjectSelectedState or null in the loaded and waiting states. Any other state, the
 * portal included, is ignored.
 */
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.State;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ShowSettingsCommand : ApplicationCommand
	{
		public override bool CanExecute(object parameter)
		{
			return true;
		}
		public override void Execute(object parameter)
		{
			IState currentState = StateMachineClientApplication.GetCurrentState();
			if (currentState is ModuleInProjectSelectedState moduleInProjectSelectedState)
			{
				StateMachineClientApplication.Process(new DialogModuleSelectedTechMessage(this, "Settings", moduleInProjectSelectedState.AppModule, "Project"));
			}
			else if (currentState is ApplicationLoadedState || currentState is ApplicationWaitingForInputState)
			{
				StateMachineClientApplication.Process(new DialogModuleSelectedTechMessage(this, "Settings", null, "Project"));
			}
		}
	}
}
