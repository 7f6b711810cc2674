/*
 * Opens the TIA Portal Openness dialog in import mode, sharing its enablement rule with the export
 * command: the graph must exist and hold a Solution node. The module and view come from the
 * current state.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Model;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class TiaPortalOpennessImportCommand : ApplicationCommand
	{
		public const string ProjectCreate = "SGA.ImportTiaPortalProject";
		public override bool CanExecute(object parameter)
		{
			if (base.SolutionGraph != null)
			{
				return base.SolutionGraph.Nodes.OfType<Solution>().Any();
			}
			return false;
		}
		public override void Execute(object parameter)
		{
			// Unlike the export command, the current state is passed to the helper without a cast,
			// whatever its type.
			CurrentState currentStatePropertiesFromCurrentState = CurrentStateHelper.GetCurrentStatePropertiesFromCurrentState(base.StateMachineClientApplication.GetCurrentState());
			// A new project with an empty name is passed as the dialog's project argument, and the
			// operation mode is set to Import.
			DialogModuleSelectedTechMessage message = new DialogModuleSelectedTechMessage(this, "TiaPortalOpenness", currentStatePropertiesFromCurrentState.AppModule, currentStatePropertiesFromCurrentState.View, new Project(""))
			{
				AdditionalInformation = new TiaPortalOpennessMetaInfo
				{
					OperationMode = OperationModes.Import
				}
			};
			base.StateMachineClientApplication.Process(message);
		}
	}
}
