/*
 * Opens the "DeviceCreationWizardDialogFrame" dialog for a Project. The project comes from the
 * Project property, or from a Project parameter that overwrites it. Once stored, it stays there
 * for later runs without a parameter. The message carries the current app module in
 * ModuleInProjectSelectedState, or null in the loaded or waiting-for-input states. Any other state
 * sends nothing.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.State;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class ShowAssistentCommand : ApplicationCommand
    {
        public Project Project { get; set; }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            // Returns when there is neither a stored project nor a Project parameter.
            if (null == Project && !(parameter is Project))
            {
                return;
            }

            // A Project parameter takes precedence over an earlier stored value and replaces it.
            if (parameter is Project)
            {
                Project = parameter as Project;
            }

            IState currentState = StateMachineClientApplication.GetCurrentState();

            if (currentState is ModuleInProjectSelectedState moduleInProjectSelected)
            {
                var useCaseMessage = new DialogModuleSelectedTechMessage(this, "DeviceCreationWizardDialogFrame",
                    moduleInProjectSelected.AppModule, "Project", Project);

                StateMachineClientApplication.Process(useCaseMessage);
            }

            if (currentState is ApplicationLoadedState || currentState is ApplicationWaitingForInputState)
            {
                var useCaseMessage = new DialogModuleSelectedTechMessage(this, "DeviceCreationWizardDialogFrame",
                    null, "Project", Project);

                StateMachineClientApplication.Process(useCaseMessage);
            }
        }
    }
}
