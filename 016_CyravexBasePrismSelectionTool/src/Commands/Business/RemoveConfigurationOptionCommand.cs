using System.Linq;

using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Business Command to remove ConfigurationOption from Graph and Configurator
    /// </summary>
    public class RemoveConfigurationOptionCommand : BusinessCommand
    {
        private const string ActionTextId = "SGA.RemoveConfigurationOptionCommand";

        /// <summary>
        /// gets the text related to the command
        /// </summary>
        protected override string CommandActionContext => RemoveConfigurationOptionCommand.ActionTextId;

        /// <summary>
        /// ConfigurationOption Property
        /// </summary>
        public ConfigurationOption ConfigurationOption { get; set; }

        /// <summary>
        /// Is called after the transaction
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {
            //no action
        }

        /// <summary>
        /// checks if the command can be executed or not.
        /// OK in that case
        /// </summary>
        /// <param name="parameter"> execution relevant parameter </param>
        /// <returns> OK to send the command or not </returns>
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        /// <summary>
        /// checks if the commands parameter is okay for the usage in ExecuteInternal
        /// </summary>
        /// <param name="parameter">  execution relevant parameter </param>
        /// <returns> true, if parameter is okay, ConfigurationOption != null </returns>
        protected override bool CheckExecuteParameter(object parameter)
        {
            // A missing option throws instead of returning false, because the command cannot run
            // without it and this is a caller error.
            if (null == ConfigurationOption)
            {
                throw new CommandException("ConfigurationOption not set as command property");
            }

            return true;
        }

        /// <summary>
        /// execute the command
        /// </summary>
        /// <param name="parameter">  execution relevant parameter </param>
        /// <returns> the result of the command </returns>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Owning devices are gathered before removal, because afterwards the articles may no
            // longer be linked to the option. Distinct collapses several articles on one device
            // into one fact.
            var devicesForCommand = ConfigurationOptionHelper.GetArticlesConnectedToOption(SolutionGraph, ConfigurationOption)
                .Select(article => SolutionGraph.GetParent<Device>(article)).Distinct().ToList();

            // The do and undo messages are null here, so the transaction carries only the action
            // text.
            ConfigurationOptionHelper.RemoveConfigurationOption(SolutionGraph, ConfigurationOption);

            return new CommandResult
            {
                Facts = devicesForCommand,
                TransactionContext = new TransactionContext(ActionTextId, null, null)
            };
        }
    }
}
