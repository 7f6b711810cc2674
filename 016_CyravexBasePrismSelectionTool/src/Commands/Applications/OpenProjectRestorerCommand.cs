/*
 * Enabled only while the auto-save service reports at least one auto-save document. The service is
 * resolved through the ServiceLocator reached via the "shared" extern alias. Execute acts only in
 * ModuleInProjectSelectedState. It logs the message, then asks the state machine to open the
 * "ProjectRestorer" dialog with that state's app module.
 */
extern alias shared;

using System.Linq;
using Cyravex.Logging;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class OpenProjectRestorerCommand : BaseCommand
    {
        public override bool CanExecute(object parameter)
        {
            var autoSaveService = shared::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IAutoSaveService>();

            return autoSaveService.GetAutoSaveDocuments().Any();
        }

        public override void Execute(object parameter)
        {
            var currentState = StateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState;
            // Any other state returns here, including states that are not
            // ApplicationModuleSelectedState, where the cast gives null.
            if (!(currentState is ModuleInProjectSelectedState)) return;

            var message = new DialogModuleSelectedTechMessage(this, "ProjectRestorer",
                currentState.AppModule, "Project", null);

            GLog.Info(this, $"{nameof(OpenProjectRestorerCommand)} > {nameof(DialogModuleSelectedTechMessage)}: {message}");

            StateMachineClientApplication.Process(message);
        }
    }
}
