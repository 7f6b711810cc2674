/*
 * Switches the project view to a network configurator module. It is enabled when the solution
 * graph holds any identifiable, except that the 24 V DC configurator is refused while the editions
 * service hides that module.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Linq;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
	public class ShowNetworkConfiguratorCommand : ApplicationCommand
	{
		public override bool CanExecute(object parameter)
		{
			IEditionsService instance = ServiceLocator.GetInstance<IEditionsService>();
			if (parameter?.ToString() == "Dc24VoltConfigurator" && instance.IsAppModuleHidden("SolutionNavigation.Dc24VConfigurator"))
			{
				return false;
			}
			return SolutionGraph.GetIdentifiables().Any();
		}
		public override void Execute(object parameter)
		{
			// Re-checking CanExecute keeps the editions and empty-graph rules in force when
			// Execute is called directly.
			if (CanExecute(parameter))
			{
				// Module id order: the parameter's text, else the last used configurator from
				// settings, else "LogicalNetworkConfigurator"; for example a null parameter and an
				// empty setting yield "LogicalNetworkConfigurator".
				string moduleId = ((!string.IsNullOrEmpty(parameter?.ToString())) ? parameter.ToString() : (string.IsNullOrEmpty(AppSettings.LastUsedNetworkConfigurator) ? "LogicalNetworkConfigurator" : AppSettings.LastUsedNetworkConfigurator));
				// Coming from the portal, the project view is activated before the module
				// selection is processed.
				if (StateMachineClientApplication.GetCurrentState() is ModuleInPortalSelectedState)
				{
					Messenger.Publish(new Messages.ProjectViewActivatedTechMessage(this));
				}
				StateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, moduleId));
			}
		}
	}
}
