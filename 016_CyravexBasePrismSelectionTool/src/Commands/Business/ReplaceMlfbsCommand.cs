using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Replace the Mlfb of devices
    /// </summary>
    public class ReplaceMlfbsCommand : BusinessCommand
    {
        /// <summary>
        /// The ActionContext for MlfbsChanged. Notifies the controls about the change
        /// </summary>
        private const string MlfbsChanged = "SGA.MlfbsChanged";


        /// <summary>
        /// Context of the command. Used for better logging when executing many transaction processes.
        /// </summary>
        protected override string CommandActionContext => "replace mlfbs";


        /// <summary>
        /// Gets or sets a dictionary containing the device id as key and the new Mlfb as value
        /// </summary>
        public Dictionary<string, string> MlfbMapping { get; set; }


        /// <summary>
        /// Defines an action that should be executed after finishing calling TransactionContextActionsAfterTransaction.
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {
            // After the transaction the business state is reset, since replacing order numbers can
            // invalidate cached state.
            SolutionGraphAppComponent.ResetToClearedBusinessState();
        }


        /// <summary>
        /// Can be overridden by derived classes to define the condition on which this BaseCommand can be executed.
        /// </summary>
        protected override bool CanExecuteInternal(object parameter)
        {
            // The command is only enabled when there is at least one mapping entry.
            return CheckExecuteParameter(parameter);
        }


        /// <summary>
        /// Checks if the parameter, delivered by <see cref="M:System.Windows.Input.ICommand.Execute(System.Object)"/> is the right one to execute this command.
        /// </summary>
        /// <returns>
        /// A bool value; true if useable, false if not
        /// </returns>
        protected override bool CheckExecuteParameter(object parameter)
        {
            return MlfbMapping != null && MlfbMapping.Any();
        }


        /// <summary>
        /// Should be overridden by derived classes to execute business logic related stuff.
        /// </summary>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // The graph is updated first, then the stored user selection configurations, so that
            // both use the same mapping.
            MlfbHelper.ReplaceMlfbs(SolutionGraph, MlfbMapping, ProductService);
            UserSelectionPersistenceHelper.ReplaceAllMlfbsInUserSelectionConfigurations(SolutionGraph, MlfbMapping);

            var solution = SolutionGraph.GetSolution();
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, solution);
            var context = new TransactionContext(MlfbsChanged);
            // Existing violations are cleared because they refer to the old order numbers.
            ViolationReceiver.Clear();

            // UnhandleErrors is set on this result; the other commands shown leave it unset.
            return(new CommandResult
            {
                TransactionContext = context,
                Facts = new object[] { solution },
                UnhandleErrors = true,
            });
        }
    }
}
