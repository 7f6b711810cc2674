using System.Linq;

using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Messaging;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// A business command to remove a connection from the graph
    /// </summary>
    public class RemoveConnectionCommand : BusinessCommand
    {
        private const string CommandActionContextName = "Remove.Connection";

        private const string RemoveConnection = "SGA.ConnectionRemove";

        /// <summary>
        /// gets the text related to the command
        /// </summary>
        protected override string CommandActionContext => CommandActionContextName;

        /// <summary>
        /// Connection Property
        /// </summary>
        public Connection Connection { get; set; }

        /// <summary>
        /// Is called after the transaction
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {
            //no action, Methode need to be overridden (empty)
        }

        /// <summary>
        /// checks if the command can be executed or not.
        /// OK in that case, if Connection != null
        /// </summary>
        /// <param name="parameter">execution relevant parameter</param>
        /// <returns>OK to send the command or not</returns>
        protected override bool CanExecuteInternal(object parameter)
        {
            // A connection with an empty type is treated as not removable.
            return SolutionGraph != null && null != Connection && !string.IsNullOrEmpty(Connection.ConnectionType);
        }

        /// <summary>
        /// checks if the commands parameter is okay for the usage in ExecuteInternal
        /// </summary>
        /// <param name="parameter">  execution relevant parameter</param>
        /// <returns>true</returns>
        protected override bool CheckExecuteParameter(object parameter)
        {
            return true;
        }

        /// <summary>
        /// execute the command
        /// </summary>
        /// <param name="parameter">  execution relevant parameter</param>
        /// <returns>the result of the command</returns>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // The endpoints are resolved in the graph before removal so they can be reported as
            // facts. An endpoint absent from the graph throws, and nothing is removed.
            var sourceIdentifiable = SolutionGraph.GetIdentifiables().FirstOrDefault(ident => ident.Id == Connection.Source.Id);
            var targetIdentifiable = SolutionGraph.GetIdentifiables().FirstOrDefault(ident => ident.Id == Connection.Target.Id);
            if (null == sourceIdentifiable)
            {
                throw new CommandException("Source is not set.");
            }
            if (null == targetIdentifiable)
            {
                throw new CommandException("Target is not set.");
            }

            // This runs only after both endpoints were found, so a failed lookup leaves the graph
            // unchanged.
            ConnectionHelper.Remove(SolutionGraph, new[] { Connection });

            TransactionContext context = new TransactionContext(RemoveConnection, null, null);
            CommandResult result = new CommandResult
            {
                TransactionContext = context,
                Facts = new Identifiable[] { sourceIdentifiable, targetIdentifiable }
            };
            return result;
        }
    }
}
