/*
 * Enabled only when the solution graph holds a solution. Execute opens the "EquipmentIdentifier"
 * module. In the project, loaded and waiting-for-input states it opens as a project module; in
 * every other state it opens as a portal module.
 */
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class ShowDeviceTagCommand : ApplicationCommand
    {
        public override bool CanExecute(object parameter)
        {
            // A null solution, meaning no solution is loaded, disables the command.
            return null != this.SolutionGraph.GetSolution();
        }

        public override void Execute(object parameter)
        {
            var currentState = StateMachineClientApplication.GetCurrentState();

            if (currentState is ModuleInProjectSelectedState
                || currentState is ApplicationLoadedState
                || currentState is ApplicationWaitingForInputState)
            {
                var message = new ProjectModuleSelectedTechMessage(this, "EquipmentIdentifier");
                StateMachineClientApplication.Process(message);
            }
            else
            {
                // Reached in any state outside the three above, such as
                // ModuleInPortalSelectedState.
                var useCaseMessage = new PortalModuleSelectedTechMessage(this, "EquipmentIdentifier");
                StateMachineClientApplication.Process(useCaseMessage);
            }
        }
    }
}
