/*
 * Creates a new file through the command context. When the business state machine next reaches its
 * waiting-for-input state, it selects the solution's default project. The handler is subscribed
 * before the call and unsubscribes on its first run, so it fires once per Execute.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.State;
using Cyravex.Business.SelectionTool.States;
using System;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class FileNewCommand : ApplicationCommand
    {
        private INavigationManager _navigationManager;

        public FileNewCommand()
        {
            // True unless a caller turns it off; passed on to OnFileNewExecute.
            InclusiveNewProject = true;
        }

        public bool InclusiveNewProject { get; set; }

        protected INavigationManager NavigationManager
        {
            get { return _navigationManager ?? (_navigationManager = ServiceLocator.TryGetInstance<INavigationManager>()); }
        }

        public bool InTransaction { get; set; }

        public override bool CanExecute(object parameter)
        {
            return CommandContext.OnFileNewCanExecute();
        }

        public override void Execute(object parameter)
        {
            // Subscribing before OnFileNewExecute ensures that a waiting state reached during that
            // call is caught.
            StateMachineClientBusiness.Subscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByNewProject);

            // A non-null parameter is passed in its string form, otherwise null.
            CommandContext.OnFileNewExecute(parameter != null ? parameter.ToString() : null, InclusiveNewProject, InTransaction);
        }

        private void OnBusinessWaitingStateByNewProject(BusinessWaitingForInputState state)
        {
            StateMachineClientBusiness.Unsubscribe<BusinessWaitingForInputState>(OnBusinessWaitingStateByNewProject);
            // When the solution has no default project, nothing is selected.
            var defaultProject = SolutionGraph.GetDefaultProject();
            if (null != defaultProject)
            {
                StateMachineClientBusiness.SelectProject(defaultProject);
            }
        }
    }
}
