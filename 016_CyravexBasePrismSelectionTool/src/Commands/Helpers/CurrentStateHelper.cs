/*
 * Maps the application's current state object to a CurrentState pair of app module and view by
 * testing it against four state types in turn.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Applications.ValueObjects;
using Cyravex.Base.SelectionTool.States;
using Cyravex.State;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers
{
    public static class CurrentStateHelper
    {
        public static CurrentState GetCurrentStatePropertiesFromCurrentState(this IState currentState)
        {
            var portalModuleSelected = currentState as ModuleInPortalSelectedState;
            if (portalModuleSelected != null)
            {
                return new CurrentState(portalModuleSelected.AppModule, "Portal");
            }

            var projectModuleSelected = currentState as ModuleInProjectSelectedState;
            if (projectModuleSelected != null)
            {
                return new CurrentState(projectModuleSelected.AppModule, "Project");
            }

            var waitingState = currentState as ApplicationWaitingForInputState;
            if (waitingState != null)
            {
                // The waiting state contributes its background module and its own view, instead of
                // a fixed view name.
                return new CurrentState(waitingState.BackgroundAppModule, waitingState.View);
            }

            var moduleInDialogSelected = currentState as ModuleInDialogSelectedState;
            // Any other state, including null, gives empty module and view strings.
            return moduleInDialogSelected != null
                ? new CurrentState(moduleInDialogSelected.AppModule, moduleInDialogSelected.View)
                : new CurrentState(string.Empty, string.Empty);
        }
    }
}
