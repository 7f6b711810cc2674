/*
 * Pastes like its base command, then shows the network configurator that was active before.
 * ExecuteInternal records the current application module before delegating to the base, and after
 * the transaction that stored value is passed to ShowNetworkConfiguratorCommand.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.States;
using static Cyravex.Business.GlobalConstants;
using Cyravex.State;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class PasteInNetworkConfiguratorCommand : PasteCommand
    {
        private string _currentConfigurator;

        protected override void ActionAfterTransactionContextAction()
        {
            base.ActionAfterTransactionContextAction();

            var networkConfiguratorCommand = new ShowNetworkConfiguratorCommand();
            networkConfiguratorCommand.Execute(_currentConfigurator);
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            // Ignores the given parameter and, unlike the base, does not also require graph
            // wrappers on the clipboard.
            return CanExecute(null);
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            RememberCurrentConfigurator();
            return base.ExecuteInternal(parameter);
        }

        private void RememberCurrentConfigurator()
        {
            var appState = StateMachineClientApplication.GetCurrentState() as ModuleInProjectSelectedState;
            // Null when the application is not in ModuleInProjectSelectedState; that null is then
            // passed to the configurator command.
            _currentConfigurator = appState?.AppModule;
        }
    }
}
