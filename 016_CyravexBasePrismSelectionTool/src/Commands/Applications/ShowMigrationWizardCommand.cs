/*
 * Checks whether devices in the solution can be migrated and, if so, opens the migration wizard
 * dialog with them. CanExecute narrows the check by Identifiable: the whole graph when it is null,
 * a project's devices, or one device, with any other type giving false. Execute always gathers
 * devices from the whole graph and sends the dialog message only when the current state maps to
 * the Project or Portal view.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.State;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ShowMigrationWizardCommand : ApplicationCommand
	{
		/// <summary>
		/// Only CanExecute reads this scope; Execute ignores it.
		/// </summary>
		public Identifiable Identifiable { get; set; }
		public override bool CanExecute(object parameter)
		{
			if (null == Identifiable)
			{
				return MigrationHelper.GetMigratableDevices(SolutionGraph).Any();
			}
			if (Identifiable is Project project)
			{
				return MigrationHelper.GetMigratableDevices(SolutionGraph.GetDevices(project)).Any();
			}
			if (!(Identifiable is Device currentDevice) || null == currentDevice)
			{
				return false;
			}
			// The single device is wrapped into a one-item sequence, and matching by Id confirms
			// the device itself is among the migratable results.
			return MigrationHelper.GetMigratableDevices(currentDevice.Yield()).Any((Device d) => d.Id == currentDevice.Id);
		}
		public override void Execute(object parameter)
		{
			IEnumerable<Device> migratableDevices = MigrationHelper.GetMigratableDevices(SolutionGraph);
			// Nothing is shown when no device in the graph can be migrated, even if CanExecute
			// returned true for a scope.
			if (!migratableDevices.Any())
			{
				return;
			}
			IState currentState = StateMachineClientApplication.GetCurrentState();
			string currentView = GetCurrentView(currentState);
			// An empty view means the state is neither project nor portal module selection, so no
			// dialog is requested.
			if (!string.IsNullOrEmpty(currentView))
			{
				// AppModule is null unless the state is an ApplicationModuleSelectedState; the
				// migratable devices travel to the dialog as AdditionalInformation.
				StateMachineClientApplication.Process(new DialogModuleSelectedTechMessage(this, "MigrationWizard", (currentState as ApplicationModuleSelectedState)?.AppModule, currentView)
				{
					AdditionalInformation = migratableDevices
				});
			}
		}
		private static string GetCurrentView(IState currentStateApp)
		{
			string result = string.Empty;
			if (currentStateApp is ModuleInProjectSelectedState)
			{
				result = "Project";
			}
			else if (currentStateApp is ModuleInPortalSelectedState)
			{
				result = "Portal";
			}
			return result;
		}
	}
}
