/*
 * Refreshes the export service's downloads and notifications, then switches to the "ExportTasks"
 * project module. The service is resolved once, through the field initializer, when the command is
 * constructed. From the portal, the command first publishes ProjectViewActivatedTechMessage so the
 * project view is active before the module message is processed.
 */
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class ShowDownloadsCommand : ApplicationCommand
    {
        private readonly ITstEcadExportService _tstEcadExportService = global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<ITstEcadExportService>();
        public override void Execute(object parameter)
        {
            // The state is read before the refresh, and that value decides whether the project
            // view is activated.
            var currentState = StateMachineClientApplication.GetCurrentState();

            _tstEcadExportService.RefreshDownloadsAndNotifications();

            if (currentState is ModuleInPortalSelectedState)
            {
                Messenger.Publish(new ProjectViewActivatedTechMessage(this));
            }

            // This message is sent in every state, whether or not the view was activated above.
            var message1 = new ProjectModuleSelectedTechMessage(this, "ExportTasks");
            StateMachineClientApplication.Process(message1);

        }
    }
}
