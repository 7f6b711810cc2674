/*
 * Opens the TIA Portal Openness dialog in export mode, and is enabled only when the solution graph
 * exists and contains a Solution node. The module and view come from the current state through
 * CurrentStateHelper.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Model;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class TiaPortalOpennessExportCommand : ApplicationCommand
	{
		public override bool CanExecute(object parameter)
		{
			// A null graph disables the command rather than throwing.
			if (base.SolutionGraph != null)
			{
				return base.SolutionGraph.Nodes.OfType<Solution>().Any();
			}
			return false;
		}
		public override void Execute(object parameter)
		{
			// The state is cast first, so any state that is not an ApplicationModuleSelectedState
			// reaches the helper as null.
			CurrentState currentStatePropertiesFromCurrentState = CurrentStateHelper.GetCurrentStatePropertiesFromCurrentState(base.StateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState);
			// A new project with an empty name is passed as the dialog's project argument; the
			// export mode travels in the meta info.
			DialogModuleSelectedTechMessage message = new DialogModuleSelectedTechMessage(this, "TiaPortalOpenness", currentStatePropertiesFromCurrentState.AppModule, currentStatePropertiesFromCurrentState.View, new Project(""))
			{
				AdditionalInformation = new TiaPortalOpennessMetaInfo
				{
					OperationMode = OperationModes.Export
				}
			};
			base.StateMachineClientApplication.Process(message);
		}
	}
}
