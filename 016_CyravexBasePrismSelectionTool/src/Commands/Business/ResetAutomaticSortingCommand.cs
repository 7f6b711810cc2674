using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Removes the manual navigation sorting of a project so that it is sorted automatically again
    /// </summary>
    public class ResetAutomaticSortingCommand : BusinessCommand
    {
        private const string SortAutomatically = "Navigation.SortAutomatically";

        /// <summary>
        /// Context in which this command operates.
        /// </summary>
        protected override string CommandActionContext
        {
            get { return SortAutomatically; }
        }

        /// <summary>
        /// See BaseCommand.ActionAfterTransactionContextAction
        /// </summary>
        protected override void ActionAfterTransactionContextAction() { }

        /// <summary>
        /// See BaseCommand.CanExecuteInternal
        /// </summary>
        protected override bool CanExecuteInternal(object parameter)
        {
            // The project comes in as the command parameter; anything else disables the command.
            var project = parameter as Project;
            if (null == project)
            {
                return false;
            }

            // The command is only available while a manual sorting is stored; an empty string
            // counts as none.
            return !string.IsNullOrEmpty(project.GetProperty("NavigationSorting") as string);
        }

        /// <summary>
        /// See BaseCommand.CheckCommandParameter
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            // Execution uses the same rule as availability, which also makes the cast below valid.
            return CanExecuteInternal(parameter);
        }

        /// <summary>
        /// See BaseCommand.ExecuteInternal
        /// </summary>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            ((Project)parameter).RemoveProperty("NavigationSorting");

            // The project is the only fact, so only the navigation of that project is notified.
            var facts = new List<object> { parameter };
            var transactionContext = new TransactionContext(SortAutomatically);

            return new CommandResult { Facts = facts, TransactionContext = transactionContext };
        }
    }
}
