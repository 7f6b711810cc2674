/*
 * Opens a program module in the project view by the id passed as parameter. For a general plugin
 * module it opens the preferred submodule, falling back to the first submodule; any other id is
 * sent as it is.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Plugin;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ShowPluginModuleCommand : ApplicationCommand
	{
		public override bool CanExecute(object parameter)
		{
			return SolutionGraph.GetSolution() != null;
		}
		public override void Execute(object parameter)
		{
			// Execute repeats the solution check, so direct calls without a solution do nothing.
			if (!CanExecute(parameter))
			{
				return;
			}
			string moduleId;
			if (!string.IsNullOrEmpty(parameter?.ToString()))
			{
				moduleId = parameter.ToString();
			}
			else
			{
				// A null or empty parameter gives no module id, so nothing is opened.
				return;
			}
			if (StateMachineClientApplication.GetCurrentState() is ModuleInPortalSelectedState)
			{
				// The project view is activated before the module lookup, so it happens even if no
				// submodule is found later.
				Messenger.Publish(new Messages.ProjectViewActivatedTechMessage(this));
			}
			GeneralPluginModule generalPluginModule2 = ServiceLocator.GetInstance<IPluginRepository>().GetProgramModule(moduleId) as GeneralPluginModule;
			// Ids the repository does not resolve to a GeneralPluginModule are processed directly
			// as project module ids.
			if (generalPluginModule2 == null)
			{
				StateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, moduleId));
				return;
			}
			if (generalPluginModule2.GetPreferredPluginModule() is PluginSubModule pluginSubModule)
			{
				StateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, ((ProgramModule)pluginSubModule).ModuleId));
			}
			else if (generalPluginModule2.SubModules.FirstOrDefault() is PluginSubModule pluginSubModule2)
			{
				StateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, ((ProgramModule)pluginSubModule2).ModuleId));
			}
		}
	}
}
