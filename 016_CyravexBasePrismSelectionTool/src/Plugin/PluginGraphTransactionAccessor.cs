/*
 * Passes plugin transaction and rule calls on to the solution graph component. That component is
 * fetched from the service locator each time it is used, so there is no stored state. A caller
 * opens a transaction with a non-empty command context, then commits or rolls it back.
 */
using System;
using System.Linq;
using Cyravex.Base.SelectionTool;
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Stellt Methoden zur Verfuegung, die den Graphen betreffen
    /// </summary>
    public class PluginGraphTransactionAccessor : IGraphTransactionAccessor
    {
        #region private members

        private static ISolutionGraphAppComponent SolutionGraphAppComponent { get { return Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<ISolutionGraphAppComponent>(); } }

        #endregion

        /// <summary>
        /// The transaction is closed first, with or without context, before constraint violations
        /// are sent. Only facts that are IIdentifiable&lt;string&gt; are included, and other facts
        /// are ignored.
        /// </summary>
        public void CommitTransaction(Cyravex.Transaction.TransactionContext context, IEnumerable<object> facts)
		{
            if(context == null)
            {
                SolutionGraphAppComponent.CloseTransaction();
            }
            else
            {
                SolutionGraphAppComponent.CloseTransaction(context);
			}
			SolutionGraphAppComponent.SendRuleConstraintViolations(false, facts.OfType<Cyravex.IIdentifiable<string>>().ToArray());
        }

        public bool TryFireAllRules(params object[] facts)
        {
		    // A null facts array selects the parameterless overload. Calling with no arguments
		    // passes an empty array rather than null, so that case goes to the overload that takes
		    // facts.
		    return facts == null ? SolutionGraphAppComponent.TryFireAllRules() : SolutionGraphAppComponent.TryFireAllRules(facts);
		}

        public void OpenTransaction(string commandContext)
        {
            // Both null and empty contexts are rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(commandContext))
            {
                throw new ArgumentNullException("commandContext");
            }

            SolutionGraphAppComponent.OpenTransaction(commandContext);
        }

        public void RollbackTransaction()
        {
            SolutionGraphAppComponent.RollbackTransaction();
        }
    }
}
