/*
 * Opens the "ProductSearch" module and forwards PreSearchInput as the message's
 * AdditionalInformation, so the search can start from preset text. CanExecute accepts five states:
 * module in project, loaded, waiting for input, module in portal and module in dialog. Execute
 * sends a project-module message for the first three states and a portal-module message for the
 * portal state.
 */
using Cyravex.Logging;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.State;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class ShowGlobalSearchCommand : ApplicationCommand
    {
        /// <summary>
        /// Passed through unchanged; it may be null, in which case no preset text is sent.
        /// </summary>
        public string PreSearchInput { get; set; }

        public override bool CanExecute(object parameter)
        {
            IState currentState = StateMachineClientApplication.GetCurrentState();
            return currentState is ModuleInProjectSelectedState ||
                   currentState is ApplicationLoadedState ||
                   currentState is ApplicationWaitingForInputState ||
                   currentState is ModuleInPortalSelectedState ||
                   currentState is ModuleInDialogSelectedState;
        }

        public override void Execute(object parameter)
        {
            var currentState = StateMachineClientApplication.GetCurrentState();

            // The search opens as a project module when a project module is active or the
            // application is idle.
            if (currentState is ModuleInProjectSelectedState ||
                currentState is ApplicationLoadedState ||
                currentState is ApplicationWaitingForInputState)
            {
                var message = new ProjectModuleSelectedTechMessage(this, "ProductSearch")
                {
                    AdditionalInformation = PreSearchInput
                };
                StateMachineClientApplication.Process(message);
            }
            else if (currentState is ModuleInPortalSelectedState)
            {
                // From the portal, the search opens as a portal module instead.
                var useCaseMessage = new PortalModuleSelectedTechMessage(this, "ProductSearch")
                {
                    AdditionalInformation = PreSearchInput
                };

                StateMachineClientApplication.Process(useCaseMessage);
            }
        }
    }
}
