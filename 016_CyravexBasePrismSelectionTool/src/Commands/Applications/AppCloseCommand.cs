/*
 * Closes the application in two steps. The command context first reacts to the close, then
 * CloseParameters is handed to the termination service. The service is resolved from the
 * ServiceLocator on first use and cached.
 */
using Cyravex.Windows.ApplicationTermination;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class AppCloseCommand : ApplicationCommand
    {
        private IApplicationTerminationService _terminationService;

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            CommandContext.OnApplicationCloseExecute();
            // CloseParameters is passed through unchanged and is null if the caller never set it.
            TerminationService.Close(CloseParameters);
        }

        public CloseParameters CloseParameters { get; set; }

        private IApplicationTerminationService TerminationService
        {
            get { return _terminationService ?? (_terminationService = ServiceLocator.GetInstance<IApplicationTerminationService>()); }
        }
    }
}
