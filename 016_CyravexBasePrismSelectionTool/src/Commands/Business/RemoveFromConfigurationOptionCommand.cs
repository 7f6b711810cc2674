using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Messaging;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// A business command to remove an Article from a ConfigurationOption
    /// </summary>
    public class RemoveFromConfigurationOptionCommand : BusinessCommand
    {
        private const string ActionTextId = "SGA.RemoveFromConfigurationOption";

        /// <summary>
        /// Article Property
        /// </summary>
        public Article Article { get; set; }

        /// <summary>
        /// gets the text related to the command
        /// </summary>
        protected override string CommandActionContext => RemoveFromConfigurationOptionCommand.ActionTextId;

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
        /// <returns> true, if parameter is okay by checking if necessary properties are set</returns>
        protected override bool CheckExecuteParameter(object parameter)
        {
            // Both properties must be set before execution. A missing one throws rather than
            // quietly disabling the command.
            if (null == Article)
            {
                throw new CommandException("Article not set as command property");
            }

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
            // The article stays in the graph and only leaves the option, so its parent device can
            // still be looked up afterwards.
            ConfigurationOptionHelper.RemoveFromConfigurationOption(SolutionGraph, ConfigurationOption, Article);
            var device = SolutionGraph.GetParent<Device>(Article);
            // If the article has no parent device, the single fact is null.
            var list = new List<Device>{device};
            return new CommandResult
            {
                Facts = list,
                TransactionContext = new TransactionContext(ActionTextId, null, null)
            };
        }
    }
}
