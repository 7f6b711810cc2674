/*
 * Applies requested property changes and property removals to business objects in the solution
 * graph by passing both lists to UpdatePropertiesHelper. Both helpers fill one shared set of
 * facts, which is returned with a transaction context named by the Change constant. The command
 * can execute only when at least one of the two lists has an entry.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class UpdatePropertiesBusinessObjectsCommand : BusinessCommand
    {
        private const string UpdateProperty = "Update.Property";
        /// <summary>
        /// Names the transaction context returned by ExecuteInternal. It is a different string from
        /// the action context, UpdateProperty.
        /// </summary>
        public const string Change = "SGA.PropertyChange";

        protected override string CommandActionContext => UpdateProperty;

        public IEnumerable<UpdateBusinessObjectProperty>? UpdateBusinessObjectsProperties { get; set; }
        public IEnumerable<UpdateBusinessObjectProperty>? PropertiesToRemove { get; set; }

        protected override void ActionAfterTransactionContextAction()
        {
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            // Enablement uses the same rule as the parameter check: at least one list must be
            // non-null and non-empty.
            return CheckExecuteParameter(parameter);
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            var updatableProperties = UpdateBusinessObjectsProperties != null && UpdateBusinessObjectsProperties.Any();
            var removableProperties = PropertiesToRemove != null && PropertiesToRemove.Any();
            return updatableProperties || removableProperties;
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            // One set is shared by updates and removals, so an object touched by both is reported
            // once.
            var markingCodeFacts = new HashSet<object>();
            if (UpdateBusinessObjectsProperties != null)
            {
                UpdatePropertiesHelper.UpdateProperties(UpdateBusinessObjectsProperties, SolutionGraph, markingCodeFacts, ProductService);
            }

            if (PropertiesToRemove != null)
            {
                // Removals are applied after updates, against the same graph and the same set of
                // facts.
                UpdatePropertiesHelper.RemoveProperties(PropertiesToRemove, SolutionGraph, markingCodeFacts);
            }

            var transactionContext = new TransactionContext(Change);

            return new CommandResult { TransactionContext = transactionContext, Facts = markingCodeFacts };
        }
    }
}
