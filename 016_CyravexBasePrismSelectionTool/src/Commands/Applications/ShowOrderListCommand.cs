/*
 * Shows the order list, as a project module in the project-like states and as a portal module in
 * every other state. It is enabled once the graph holds a solution.
 */
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.State;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ShowOrderListCommand : ApplicationCommand
	{
		public override bool CanExecute(object parameter)
		{
			return null != SolutionGraph.GetSolution();
		}
		public override void Execute(object parameter)
		{
			IState currentState = StateMachineClientApplication.GetCurrentState();
			if (currentState is ModuleInProjectSelectedState || currentState is ApplicationLoadedState || currentState is ApplicationWaitingForInputState)
			{
				StateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, "OrderList"));
			}
			else
			{
				StateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(this, "OrderList"));
			}
		}
	}
}
