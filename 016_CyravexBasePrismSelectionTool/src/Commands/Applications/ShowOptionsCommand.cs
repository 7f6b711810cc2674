/*
 * Opens the Options module, as a dialog in the project-like states and as a portal module in every
 * other state. An optional parameter names a submodule to select.
 */
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.State;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ShowOptionsCommand : ApplicationCommand
	{
		public override bool CanExecute(object parameter)
		{
			return true;
		}
		public override void Execute(object parameter)
		{
			IState currentState = StateMachineClientApplication.GetCurrentState();
			if (currentState is ModuleInProjectSelectedState || currentState is ApplicationLoadedState || currentState is ApplicationWaitingForInputState)
			{
				// The parameter reaches the dialog only when it is a string; any other type
				// becomes null.
				StateMachineClientApplication.Process(new DialogModuleSelectedTechMessage(this, "Options", (currentState as ModuleInProjectSelectedState)?.AppModule, "Project", null, parameter as string));
				return;
			}
			StateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(this, "Options"));
			// The submodule selection is published after the portal module has been requested,
			// using the parameter's text.
			if (parameter != null)
			{
				Messenger.Publish(new SelectSubmoduleTechMessage(this, parameter.ToString(), "Options"));
			}
		}
	}
}
