/*
 * Opens the new-device dialog for a project, or the new-device portal module when the portal view
 * is active. CanExecute requires a solution and one of five accepted states. Execute first settles
 * which project to use, from the parameter, the Project property or the selected project, then
 * sends the message that fits the current state, passing PreSelection along.
 */
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.State;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ShowNewDeviceCommand : ApplicationCommand
	{
		/// <summary>
		/// Forwarded unchanged as AdditionalInformation in both the dialog and the portal messages.
		/// </summary>
		public string PreSelection { get; set; }
		/// <summary>
		/// Kept between executions, so a later Execute without a Project parameter reuses it
		/// instead of asking for the currently selected project.
		/// </summary>
		public Project Project { get; set; }
		public override bool CanExecute(object parameter)
		{
			if (SolutionGraph.GetSolution() == null)
			{
				return false;
			}
			IState currentState = StateMachineClientApplication.GetCurrentState();
			if (!(currentState is ModuleInProjectSelectedState) && !(currentState is ApplicationLoadedState) && !(currentState is ApplicationWaitingForInputState) && !(currentState is ModuleInPortalSelectedState))
			{
				// Outside the four listed states, a selected dialog module is the only other state
				// that enables the command.
				return currentState is ModuleInDialogSelectedState;
			}
			return true;
		}
		public override void Execute(object parameter)
		{
			// With neither a stored nor a passed project, the selected project is used, and
			// without one nothing happens.
			if (Project == null && !(parameter is Project))
			{
				Project selectedProject = StateMachineClientBusiness.GetSelectedProject();
				if (selectedProject == null)
				{
					return;
				}
				Project = selectedProject;
			}
			if (parameter is Project)
			{
				Project = (Project)parameter;
			}
			IState currentState = StateMachineClientApplication.GetCurrentState();
			if (currentState is ModuleInProjectSelectedState || currentState is ApplicationLoadedState || currentState is ApplicationWaitingForInputState || currentState is ModuleInDialogSelectedState)
			{
				// In the loaded, waiting or dialog states this cast yields null, so the dialog
				// receives no AppModule.
				ModuleInProjectSelectedState obj = currentState as ModuleInProjectSelectedState;
				DialogModuleSelectedTechMessage message = new DialogModuleSelectedTechMessage(this, "NewDevice", obj?.AppModule, "Project", Project)
				{
					AdditionalInformation = PreSelection
				};
				StateMachineClientApplication.Process(message);
			}
			else if (currentState is ModuleInPortalSelectedState)
			{
				// The portal message carries no project, only the module id and PreSelection.
				PortalModuleSelectedTechMessage message2 = new PortalModuleSelectedTechMessage(this, "NewDevice")
				{
					AdditionalInformation = PreSelection
				};
				StateMachineClientApplication.Process(message2);
			}
		}
	}
}
