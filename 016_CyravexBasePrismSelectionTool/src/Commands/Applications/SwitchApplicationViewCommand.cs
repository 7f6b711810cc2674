/*
 * Toggles between the portal view and the project view, picking the direction from the current
 * state, and records the switch as a statistics event with its source and target.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business;
using Cyravex.State;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class SwitchApplicationViewCommand : ApplicationCommand
	{
		public override bool CanExecute(object parameter)
		{
			return true;
		}
		public override void Execute(object parameter)
		{
			IState currentState = StateMachineClientApplication.GetCurrentState();
			string source;
			string target;
			if (currentState is ModuleInPortalSelectedState)
			{
				Messenger.Publish(new ProjectViewActivatedTechMessage(this));
				source = "PortalView";
				target = "ProjectView";
			}
			else if (currentState is ModuleInProjectSelectedState || currentState is ApplicationWaitingForInputState)
			{
				Messenger.Publish(new PortalViewActivatedTechMessage(this));
				source = "ProjectView";
				target = "PortalView";
			}
			else
			{
				// Any other state, such as ApplicationLoadedState, throws; since CanExecute is
				// always true, the exception reaches the caller.
				throw new ArgumentOutOfRangeException("currentState", currentState.GetType(), "Unknown status for changing the view.");
			}
			// For example, leaving the portal records Source "PortalView" and Target
			// "ProjectView".
			Dictionary<string, string> data = new Dictionary<string, string>
			{
				{ "Source", source },
				{ "Target", target }
			};
			StatisticsService.RecordAsync(GlobalConstants.StatisticsEventIds.SelectionToolApplicationViewSwitch, data);
		}
	}
}
