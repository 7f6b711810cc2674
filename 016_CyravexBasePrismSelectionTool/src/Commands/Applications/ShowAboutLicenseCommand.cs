/*
 * Always enabled. Opens the "AboutLicense" dialog through the state machine. In
 * ModuleInProjectSelectedState the message carries that state's app module. In the loaded or
 * waiting-for-input states it carries null. In any other state nothing is sent.
 */
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.State;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class ShowAboutLicenseCommand : ApplicationCommand
    {
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            IState currentState = StateMachineClientApplication.GetCurrentState();

            // The pattern match gives direct access to the selected app module for the message.
            if (currentState is ModuleInProjectSelectedState moduleInProjectSelectedState)
            {
                var useCaseMessage = new DialogModuleSelectedTechMessage(this, "AboutLicense",
                    moduleInProjectSelectedState.AppModule, "Project", null);

                StateMachineClientApplication.Process(useCaseMessage);
            }
            else if (currentState is ApplicationLoadedState || currentState is ApplicationWaitingForInputState)
            {
                // No module is selected in these states, so the app module is passed as null.
                var useCaseMessage = new DialogModuleSelectedTechMessage(this, "AboutLicense",
                    null, "Project", null);

                StateMachineClientApplication.Process(useCaseMessage);
            }
        }
    }
}
