/*
 * Always enabled. Execute sends the state machine a request to open the "Environment-Debugger"
 * dialog, passing the current app module when one is selected.
 */
using Cyravex;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class OpenEnvironmentDebuggerCommand : ApplicationCommand
    {
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            var currentState = StateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState;
            // Any state that is not an ApplicationModuleSelectedState leaves the app module null.
            var appModule = null == currentState ? null : currentState.AppModule;

            var useCaseMessage = new DialogModuleSelectedTechMessage(this, "Environment-Debugger",
                appModule, "Project", null);

            StateMachineClientApplication.Process(useCaseMessage);
        }
    }
}
